/*
 * Request body for the context configuration call: the keys to look up and a free-form context
 * map.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.featureconfig.Model
{
    [JsonSerialization]
    public class FeatureContextConfigModel
    {
        public List<string> keys { get; set; }
        public Dictionary<string, object> context { get; set; }
    }
}
