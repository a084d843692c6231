/*
 * One page of leaderboard configuration search results. The paging figures are nullable doubles
 * and the configurations are in data, laid out the same way as GiftV1SearchModel.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.leaderboard.Model {
[JsonSerialization]
public class LeaderBoardV1ConfSearchModel {
  public LeaderBoardV1ConfSearchModel() {}

  public System.Double? skip { get; set; } = null;
  public System.Double? limit { get; set; } = null;
  public System.Double? count { get; set; } = null;
  public System.Double? total { get; set; } = null;
  public List<LeaderBoardV1ConfModel> data { get; set; } = null;
}
}
