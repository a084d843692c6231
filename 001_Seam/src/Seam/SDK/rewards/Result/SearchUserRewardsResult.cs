using Seam.SDK.Core;
using Seam.SDK.rewards.Model;

namespace Seam.SDK.rewards.Result
{
    /// <summary>
    /// The search page is set only on a 200 response.
    /// </summary>
    public class SearchUserRewardsResult : SeamBaseResult
	{
		public SearchUserRewardsResult():base(){}
		public RewardsV1UserRewardsSearchModel RewardsV1UserRewardsSearchModel {
			get;
			set;
		}
	}
}
