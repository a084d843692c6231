using Seam.SDK.Core;
using Seam.SDK.rewards.Model;

namespace Seam.SDK.rewards.Result
{
    /// <summary>
    /// The created reward is set only on a 201 response.
    /// </summary>
    public class CreateRewardResult : SeamBaseResult
	{
		public CreateRewardResult():base(){}
		public RewardsV1RewardModel RewardsV1RewardModel {
			get;
			set;
		}
	}
}
