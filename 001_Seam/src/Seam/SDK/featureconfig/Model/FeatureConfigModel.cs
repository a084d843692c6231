/*
 * Holds one feature configuration record in JSON form; the create, update and single-lookup calls
 * use it, and search results list it.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.featureconfig.Model
{
    [JsonSerialization]
    public class FeatureConfigModel
    {
        public string _id { get; set; }
        public string key { get; set; }
        public Dictionary<string, object> value { get; set; }
        public string description { get; set; }
        public bool? clientRequired { get; set; }
    }
}
