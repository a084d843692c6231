using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.rewards.Model
{
    /// <summary>
    /// Body of an assign call.
    /// </summary>
    [JsonSerialization]
    public class RewardsV1AssignRewardsModel
    {
        public RewardsV1AssignRewardsModel()
        {
        }
    }
}
