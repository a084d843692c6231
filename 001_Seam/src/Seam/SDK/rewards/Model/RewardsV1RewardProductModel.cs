using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.rewards.Model
{
    /// <summary>
    /// What a reward pays: the balance it adds to and the amount, both as text.
    /// </summary>
    [JsonSerialization]
    public class RewardsV1RewardProductModel
    {
        public RewardsV1RewardProductModel()
        {
        }

        public string balanceType {get; set;}
        public string balanceAmount {get; set;}
    }
}
