using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.rewards.Model
{
    /// <summary>
    /// A reward definition, identified by its name in the reward paths.
    /// </summary>
    [JsonSerialization]
    public class RewardsV1RewardModel
    {
        public RewardsV1RewardModel()
        {
        }

        public string name {get; set;}
    }
}
