/*
 * Result given to searchGifts callbacks. GiftV1SearchModel is set only on a 200 response.
 */
using Seam.SDK.Core;

namespace Seam.SDK.gift.Result {
public class SearchGiftsResult : SeamBaseResult {
  public SearchGiftsResult() { }

  public SDK.gift.Model.GiftV1SearchModel GiftV1SearchModel { get; set; }
}
}
