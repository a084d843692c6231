/*
 * Plain serializable container marked for the JSON helpers. It holds four nullable double paging
 * counters and a list of reward models, and has no logic, so any field may stay null.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.rewards.Model
{
    /// <summary>
    /// One page of reward definitions from a search.
    /// </summary>
    [JsonSerialization]
    public class RewardsV1RewardSearchModel
    {
        public RewardsV1RewardSearchModel()
        {
        }

        public System.Double? skip {get; set;}
        public System.Double? limit {get; set;}
        public System.Double? count {get; set;}
        public System.Double? total {get; set;}
        public List<RewardsV1RewardModel> data {get; set;}
    }
}
