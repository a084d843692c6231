/*
 * Path parameter holder whose id fills the {id} token of the forced delete route.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.featureconfig.Path
{
    [JsonSerialization]
    public class ForcedDeletePathObject
    {
        public string id { get; set; }
    }
}
