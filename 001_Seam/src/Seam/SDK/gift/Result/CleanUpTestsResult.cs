/*
 * Result given to cleanUpTests callbacks. It carries only the inherited SeamResponse.
 */
using Seam.SDK.Core;

namespace Seam.SDK.gift.Result {
public class CleanUpTestsResult : SeamBaseResult {
  public CleanUpTestsResult() { }
}
}
