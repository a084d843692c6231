/*
 * Pairs a store name with an id as two settable strings.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.store.Model
{
    [JsonSerialization] public class StoreV1StoreProductIdModel
    {
        public string store { get; set; }
        public string id { get; set; }
    }
}
