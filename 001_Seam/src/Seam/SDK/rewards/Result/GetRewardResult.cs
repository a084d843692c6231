using Seam.SDK.Core;
using Seam.SDK.rewards.Model;

namespace Seam.SDK.rewards.Result
{
    /// <summary>
    /// The reward is set only on a 200 response.
    /// </summary>
    public class GetRewardResult : SeamBaseResult
	{
		public GetRewardResult():base(){}
		public RewardsV1RewardModel RewardsV1RewardModel {
			get;
			set;
		}
	}
}
