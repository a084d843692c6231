/*
 * Wraps a list of LeaderBoardV1UserScoreModel entries in data, which stays null until set.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.leaderboard.Model {
[JsonSerialization]
public class LeaderBoardV1UserScoresModel {
  public LeaderBoardV1UserScoresModel() {}

  public List<LeaderBoardV1UserScoreModel> data { get; set; } = null;
}
}
