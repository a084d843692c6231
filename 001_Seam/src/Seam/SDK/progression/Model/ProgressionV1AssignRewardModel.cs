/*
 * Holds one reward entry: a string id, type and status, an expiry date, and a product map from
 * string keys to untyped values.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils.RestSharp.Attributes;

namespace Seam.SDK.progression.Model
{
    [JsonSerialization]
    public class ProgressionV1AssignRewardModel
    {
        public string rewardId { get; set; }
        /// <summary>
        /// Non-nullable, so an unassigned date stays DateTime.MinValue instead of null.
        /// </summary>
        [JsonIsoDateTimeConverter]
        public DateTime expireDate { get; set; }
        public Dictionary<string, object> product { get; set; }
        public string type { get; set; }
        public string status { get; set; }
    }
}
