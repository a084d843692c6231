/*
 * Spin request body used by both spin and freeSpin. The numeric fields are nullable so a caller
 * can leave them unset, and forceOutcome, balanceAdjustment and clientMetadata are optional
 * extras.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.slots.Model
{
    [JsonSerialization]
    public class SlotsV1SpinRequestModel
    {
        public SlotsV1SpinRequestModel()
        {
        }

        public int? betAmount { get; set; }

        public int? baseBet { get; set; }

        public int? coinValue { get; set; }

        public Dictionary<string, object> forceOutcome { get; set; }

        public long? balanceAdjustment { get; set; }

        public Dictionary<string, object> clientMetadata { get; set; }
    }
}
