using Seam.SDK.Core;
using Seam.SDK.rewards.Model;

namespace Seam.SDK.rewards.Result
{
    /// <summary>
    /// The search page is set only on a 200 response.
    /// </summary>
    public class SearchRewardResult : SeamBaseResult
	{
		public SearchRewardResult():base(){}
		public RewardsV1RewardSearchModel RewardsV1RewardSearchModel {
			get;
			set;
		}
	}
}
