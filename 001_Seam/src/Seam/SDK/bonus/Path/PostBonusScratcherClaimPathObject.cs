/*
 * Holds one string, id, naming the scratcher to claim.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.bonus.Path
{
    [JsonSerialization]
    public class PostBonusScratcherClaimPathObject
    {
        public string id { get; set; }
    }
}
