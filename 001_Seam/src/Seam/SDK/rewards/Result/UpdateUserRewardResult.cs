using Seam.SDK.Core;
using Seam.SDK.rewards.Model;

namespace Seam.SDK.rewards.Result
{
    /// <summary>
    /// The updated user reward is set only on a 200 response.
    /// </summary>
    public class UpdateUserRewardResult : SeamBaseResult
	{
		public UpdateUserRewardResult():base(){}
		public RewardsV1UserRewardModel RewardsV1UserRewardModel {
			get;
			set;
		}
	}
}
