using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.rewards.Model
{
    /// <summary>
    /// Answer to a jackpot assign call.
    /// </summary>
    [JsonSerialization]
    public class RewardsV1AssignJackpotRewardClusterModel
    {
        public RewardsV1AssignJackpotRewardClusterModel()
        {
        }
    }
}
