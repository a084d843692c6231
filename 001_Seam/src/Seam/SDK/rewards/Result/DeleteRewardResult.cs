using Seam.SDK.Core;

namespace Seam.SDK.rewards.Result
{
    /// <summary>
    /// Carries only the SeamResponse.
    /// </summary>
    public class DeleteRewardResult : SeamBaseResult
	{
		public DeleteRewardResult():base(){}
	}
}
