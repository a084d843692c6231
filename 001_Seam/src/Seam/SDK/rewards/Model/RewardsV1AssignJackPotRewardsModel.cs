using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.rewards.Model
{
    /// <summary>
    /// Body of a jackpot assign call.
    /// </summary>
    [JsonSerialization]
    public class RewardsV1AssignJackPotRewardsModel
    {
        public RewardsV1AssignJackPotRewardsModel()
        {
        }
    }
}
