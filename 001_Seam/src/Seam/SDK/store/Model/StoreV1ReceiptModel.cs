/*
 * Holds a receipt as two string forms plus a key-value map whose values callers must cast.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.store.Model
{
    [JsonSerialization] public class StoreV1ReceiptModel
    {
        public string rawData64 { get; set; }

        public string rawData { get; set; }
        public Dictionary<string, object> metaData { get; set; }
    }
}
