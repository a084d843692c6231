/*
 * JSON shape of one page of leaderboard ranks. It holds the string fields path, scope, item and
 * when, then limit and skip as nullable ints, unlike the double paging of the search models. Two
 * ISO-converted dates default to DateTime.MinValue, and the ranked entries are in data.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.leaderboard.Model {
[JsonSerialization]
public class LeaderBoardV1RanksModel {
  public LeaderBoardV1RanksModel() {}

  public System.String path { get; set; } = null;
  public System.String scope { get; set; } = null;
  public System.String item { get; set; } = null;
  public System.String when { get; set; } = null;
  public System.Int32? limit { get; set; } = null;
  public System.Int32? skip { get; set; } = null;
  [JsonIsoDateTimeConverter]
  public System.DateTime currentDate { get; set; } = default(System.DateTime);
  [JsonIsoDateTimeConverter]
  public System.DateTime endDate { get; set; } = default(System.DateTime);
  public List<LeaderBoardV1UserRankModel> data { get; set; } = null;
}
}
