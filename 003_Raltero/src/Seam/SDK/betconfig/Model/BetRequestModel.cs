/*
 * Body for the fetch call, carrying only an optional current balance.
 */
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.betconfig.Model {
    [JsonSerialization]
    public class BetRequestModel {
        public BetRequestModel() {
        }

        public long? currentBalance { get; set; }
    }
}
