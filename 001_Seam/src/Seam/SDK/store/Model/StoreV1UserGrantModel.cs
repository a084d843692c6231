/*
 * Groups a user id and an origin string with the list of product grant models for that user.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.store.Model
{
    [JsonSerialization] public class StoreV1UserGrantModel
    {
        public string userId { get; set; }
        public string origin { get; set; }
        public List<StoreV1ProductGrantModel> products { get; set; }
    }
}
