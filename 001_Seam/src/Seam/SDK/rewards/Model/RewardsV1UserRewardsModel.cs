using System.Collections.Generic;

namespace Seam.SDK.rewards.Model
{
    /// <summary>
    /// A bare list of user rewards, serialized as a JSON array.
    /// </summary>
    public class RewardsV1UserRewardsModel : List<RewardsV1UserRewardModel>
    {
        public RewardsV1UserRewardsModel()
        {
        }
    }
}
