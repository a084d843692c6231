using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.rewards.Model
{
    /// <summary>
    /// A reward assigned to a user; assignedId is the id a claim names.
    /// </summary>
    [JsonSerialization]
    public class RewardsV1UserRewardModel
    {
        public RewardsV1UserRewardModel()
        {
        }

        public string rewardId {get; set;}
        public string assignedId {get; set;}
        public string status {get; set;}
        public RewardsV1RewardProductModel product {get; set;}
        public Dictionary<String, System.Object> metadata {get; set;}
    }
}
