using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.rewards.Model
{
    /// <summary>
    /// Answer to an assign call.
    /// </summary>
    [JsonSerialization]
    public class RewardsV1AssignRewardsResponseModel
    {
        public RewardsV1AssignRewardsResponseModel()
        {
        }
    }
}
