/*
 * Holds one user's grant response: product results keyed by string, plus a status map whose values
 * are untyped objects.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.store.Model
{
    [JsonSerialization] public class StoreV1UserResponseGrantModel
    {
        public string userId { get; set; }
        public Dictionary<string, StoreV1ProductResponseGrantModel> products { get; set; }
        public Dictionary<string, object> statusResp { get; set; }
    }
}
