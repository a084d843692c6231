/*
 * One key with its object map; this is the element type of the user configuration lists.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.featureconfig.Model
{
    [JsonSerialization]
    public class KeyValueModel
    {
        public string _id { get; set; }
        public string key { get; set; }
        public Dictionary<string, object> value { get; set; }
    }
}
