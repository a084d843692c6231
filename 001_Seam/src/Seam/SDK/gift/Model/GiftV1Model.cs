/*
 * JSON shape of one gift. It is sent as the body of create and update requests, and it is
 * deserialized from create, read and update responses. Reference and nullable fields default to
 * null. The start and end dates are non-nullable, use the ISO date converter, and default to
 * DateTime.MinValue.
 */
using System;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.gift.Model {
[JsonSerialization]
public class GiftV1Model {
  public GiftV1Model() {}

  public System.String _id { get; set; } = null;
  public System.String key { get; set; } = null;
  public System.String name { get; set; } = null;
  public RewardGiftV1Model reward { get; set; } = null;
  public System.Int32? maxNumberRewards { get; set; } = null;
  public System.Int32? appliedRewards { get; set; } = null;
  public System.String state { get; set; } = null;
  [JsonIsoDateTimeConverter]
  public System.DateTime start { get; set; } = default(System.DateTime);
  [JsonIsoDateTimeConverter]
  public System.DateTime end { get; set; } = default(System.DateTime);
}
}
