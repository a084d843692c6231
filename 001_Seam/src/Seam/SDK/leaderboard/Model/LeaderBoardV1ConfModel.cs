/*
 * JSON-serializable leaderboard configuration record; search pages list these in
 * LeaderBoardV1ConfSearchModel.data. Strings and the nullable bool and int fields default to null,
 * so an unset value is distinct from false or zero. startDate and endDate are plain DateTime
 * values with the ISO converter.
 */
using System;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.leaderboard.Model {
[JsonSerialization]
public class LeaderBoardV1ConfModel {
  public LeaderBoardV1ConfModel() {}

  public System.String _id { get; set; } = null;
  public System.String name { get; set; } = null;
  public System.String path { get; set; } = null;
  public System.String when { get; set; } = null;
  public System.String item { get; set; } = null;
  public System.String scorer { get; set; } = null;
  public System.Boolean? active { get; set; } = null;
  public System.Int32? minutes { get; set; } = null;
  /// <summary>
  /// Unlike the nullable fields, these dates cannot be null, so an unset date reads as
  /// DateTime.MinValue.
  /// </summary>
  [JsonIsoDateTimeConverter]
  public System.DateTime startDate { get; set; } = default(System.DateTime);
  [JsonIsoDateTimeConverter]
  public System.DateTime endDate { get; set; } = default(System.DateTime);
  public System.Boolean? forever { get; set; } = null;
  public System.Int32? dataKeep { get; set; } = null;
  public System.String cron { get; set; } = null;
  public System.Boolean? now { get; set; } = null;
}
}
