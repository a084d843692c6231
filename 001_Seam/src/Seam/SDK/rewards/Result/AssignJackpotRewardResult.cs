using Seam.SDK.Core;
using Seam.SDK.rewards.Model;

namespace Seam.SDK.rewards.Result
{
    /// <summary>
    /// The assignment answer is set only on success.
    /// </summary>
    public class AssignJackpotRewardResult : SeamBaseResult
	{
		public AssignJackpotRewardResult():base(){}
		public RewardsV1AssignJackpotRewardClusterModel RewardsV1AssignJackpotRewardClusterModel {
			get;
			set;
		}
	}
}
