using Seam.SDK.Core;

namespace Seam.SDK.rewards.Result
{
    /// <summary>
    /// Carries only the SeamResponse.
    /// </summary>
    public class ClaimRewardsResult : SeamBaseResult
	{
		public ClaimRewardsResult():base(){}
	}
}
