/*
 * Result given to updateGift callbacks. GiftV1Model is set only on a 200 response.
 */
using Seam.SDK.Core;

namespace Seam.SDK.gift.Result {
public class UpdateGiftResult : SeamBaseResult {
  public UpdateGiftResult() { }

  public SDK.gift.Model.GiftV1Model GiftV1Model { get; set; }
}
}
