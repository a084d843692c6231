/*
 * Holds key and userId for the cleanAssignTest path, which are checked in that order.
 */
using System;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.gift.Path {
[JsonSerialization]
public class CleanAssignTestPathObject {
  public CleanAssignTestPathObject() {}

  public System.String key { get; set; } = null;
  public System.String userId { get; set; } = null;
}
}
