/*
 * Result given to claimGift callbacks. GiftV1Claimed is set only on a 200 response.
 */
using Seam.SDK.Core;

namespace Seam.SDK.gift.Result {
public class ClaimGiftResult : SeamBaseResult {
  public ClaimGiftResult() { }

  public SDK.gift.Model.GiftV1Claimed GiftV1Claimed { get; set; }
}
}
