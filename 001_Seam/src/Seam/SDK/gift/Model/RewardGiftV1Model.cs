/*
 * Reward nested in GiftV1Model and GiftV1Claimed, holding an amount and a type.
 */
using System;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.gift.Model {
[JsonSerialization]
public class RewardGiftV1Model {
  public RewardGiftV1Model() {}

  public System.Int32? amount { get; set; } = null;
  public System.String type { get; set; } = null;
}
}
