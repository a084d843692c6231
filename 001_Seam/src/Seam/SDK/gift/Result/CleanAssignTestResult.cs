/*
 * Result given to cleanAssignTest callbacks. It carries only the inherited SeamResponse.
 */
using Seam.SDK.Core;

namespace Seam.SDK.gift.Result {
public class CleanAssignTestResult : SeamBaseResult {
  public CleanAssignTestResult() { }
}
}
