/*
 * JSON-serializable body of a successful gift claim, holding the granted reward and the gift key.
 */
using System;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.gift.Model {
[JsonSerialization]
public class GiftV1Claimed {
  public GiftV1Claimed() {}

  public RewardGiftV1Model reward { get; set; } = null;
  public System.String key { get; set; } = null;
}
}
