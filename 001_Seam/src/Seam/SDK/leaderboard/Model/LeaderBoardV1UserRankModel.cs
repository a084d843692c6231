/*
 * One ranked entry. position and score are not nullable, so they default to 0. user is an untyped
 * dictionary of string keys to objects.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.leaderboard.Model {
[JsonSerialization]
public class LeaderBoardV1UserRankModel {
  public LeaderBoardV1UserRankModel() {}

  public int position { get; set; } = default(System.Int32);
  public System.Int64 score { get; set; } = default(System.Int64);
  public Dictionary<string, object> user { get; set; } = null;
}
}
