/*
 * Holds the gift id put into the deleteGift path, which must not be null.
 */
using System;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.gift.Path {
[JsonSerialization]
public class DeleteGiftPathObject {
  public DeleteGiftPathObject() {}

  public System.String id { get; set; } = null;
}
}
