using System;
using System.Collections.Generic;

namespace Seam.SDK.rewards.Model
{
    /// <summary>
    /// The assigned ids to claim, serialized as a bare JSON array.
    /// </summary>
    public class RewardsV1ClaimRewardsModel : List<String>
    {
        public RewardsV1ClaimRewardsModel()
        {
        }
    }
}
