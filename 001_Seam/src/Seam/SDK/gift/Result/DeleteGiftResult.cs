/*
 * Result given to deleteGift callbacks. It carries only the inherited SeamResponse.
 */
using Seam.SDK.Core;

namespace Seam.SDK.gift.Result {
public class DeleteGiftResult : SeamBaseResult {
  public DeleteGiftResult() { }
}
}
