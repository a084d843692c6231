/*
 * Reply payload parsed by the get and fetch calls; each field is nullable, so values can be
 * absent.
 */
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.betconfig.Model {
    [JsonSerialization]
    public class BetConfigResponseModel {
        public BetConfigResponseModel() {
        }

        public string userId { get; set; }
        public long? defaultbet { get; set; }
        public int? bucketId { get; set; }
    }
}
