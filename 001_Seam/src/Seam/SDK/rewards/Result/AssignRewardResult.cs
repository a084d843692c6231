using Seam.SDK.Core;
using Seam.SDK.rewards.Model;

namespace Seam.SDK.rewards.Result
{
    /// <summary>
    /// The assignment answer is set only on success.
    /// </summary>
    public class AssignRewardResult : SeamBaseResult
	{
		public AssignRewardResult():base(){}
		public RewardsV1AssignRewardsResponseModel RewardsV1AssignRewardsResponseModel {
			get;
			set;
		}
	}
}
