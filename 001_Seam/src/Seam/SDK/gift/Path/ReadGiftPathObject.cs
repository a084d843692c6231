/*
 * Holds the gift id put into the readGift path, which must not be null.
 */
using System;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.gift.Path {
[JsonSerialization]
public class ReadGiftPathObject {
  public ReadGiftPathObject() {}

  public System.String id { get; set; } = null;
}
}
