/*
 * Holds the key put into the claimGift path, which must not be null.
 */
using System;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.gift.Path {
[JsonSerialization]
public class ClaimGiftPathObject {
  public ClaimGiftPathObject() {}

  public System.String key { get; set; } = null;
}
}
