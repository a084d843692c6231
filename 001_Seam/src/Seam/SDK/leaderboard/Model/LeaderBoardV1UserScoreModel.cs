/*
 * One user's score for an item and a path. score is a non-nullable 64-bit value that defaults to
 * 0.
 */
using System;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.leaderboard.Model {
[JsonSerialization]
public class LeaderBoardV1UserScoreModel {
  public LeaderBoardV1UserScoreModel() {}

  public System.String userId { get; set; } = null;
  public System.String item { get; set; } = null;
  public System.String path { get; set; } = null;
  public System.Int64 score { get; set; } = default(System.Int64);
}
}
