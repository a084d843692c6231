/*
 * Request body for the slots claim call: a free-form claim dictionary plus a claimHash string,
 * serialized to JSON.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.slots.Model
{
    [JsonSerialization]
    public class SlotsV1ClaimRequestModel
    {
        public SlotsV1ClaimRequestModel()
        {
        }

        public Dictionary<string, object> claim { get; set; }

        public string claimHash { get; set; }
    }
}
