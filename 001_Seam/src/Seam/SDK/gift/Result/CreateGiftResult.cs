/*
 * Result given to createGift callbacks. GiftV1Model is set only when the response code is 201.
 */
using Seam.SDK.Core;

namespace Seam.SDK.gift.Result {
public class CreateGiftResult : SeamBaseResult {
  public CreateGiftResult() { }

  public SDK.gift.Model.GiftV1Model GiftV1Model { get; set; }
}
}
