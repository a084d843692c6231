/*
 * Request body for the update call, carrying the current bet and balance as optional whole
 * numbers.
 */
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.betconfig.Model {
    [JsonSerialization]
    public class BetConfigRequestModel {
        public BetConfigRequestModel() {
        }

        public long? currentBet { get; set; }
        public long? currentBalance { get; set; }
    }
}
