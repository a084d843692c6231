using Seam.SDK.Core;
using Seam.SDK.rewards.Model;

namespace Seam.SDK.rewards.Result
{
    /// <summary>
    /// The user rewards are set only on a 200 response.
    /// </summary>
    public class GetUserRewardsResult : SeamBaseResult
	{
		public GetUserRewardsResult():base(){}
		public RewardsV1UserRewardsModel RewardsV1UserRewardsModel {
			get;
			set;
		}
	}
}
