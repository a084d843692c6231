/*
 * Holds the gift id that selects which gift updateGift replaces.
 */
using System;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.gift.Path {
[JsonSerialization]
public class UpdateGiftPathObject {
  public UpdateGiftPathObject() {}

  public System.String id { get; set; } = null;
}
}
