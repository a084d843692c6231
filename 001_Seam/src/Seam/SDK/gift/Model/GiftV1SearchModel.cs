/*
 * One page of gift search results from searchGifts. The paging figures are nullable doubles, and
 * the matching gifts are in data.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.gift.Model {
[JsonSerialization]
public class GiftV1SearchModel {
  public GiftV1SearchModel() {}

  public System.Double? skip { get; set; } = null;
  public System.Double? limit { get; set; } = null;
  public System.Double? count { get; set; } = null;
  public System.Double? total { get; set; } = null;
  public List<GiftV1Model> data { get; set; } = null;
}
}
