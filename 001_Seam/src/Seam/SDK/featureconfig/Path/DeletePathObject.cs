/*
 * Path parameter holder whose id fills the {id} token of the delete route.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.featureconfig.Path
{
    [JsonSerialization]
    public class DeletePathObject
    {
        public string id { get; set; }
    }
}
