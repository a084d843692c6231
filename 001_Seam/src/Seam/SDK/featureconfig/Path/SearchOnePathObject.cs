/*
 * Path parameter holder whose id fills the {id} token of the single feature lookup route.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.featureconfig.Path
{
    [JsonSerialization]
    public class SearchOnePathObject
    {
        public string id { get; set; }
    }
}
