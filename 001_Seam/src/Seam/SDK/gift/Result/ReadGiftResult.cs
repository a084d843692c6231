/*
 * Result given to readGift callbacks. GiftV1Model is set only on a 200 response.
 */
using Seam.SDK.Core;

namespace Seam.SDK.gift.Result {
public class ReadGiftResult : SeamBaseResult {
  public ReadGiftResult() { }

  public SDK.gift.Model.GiftV1Model GiftV1Model { get; set; }
}
}
