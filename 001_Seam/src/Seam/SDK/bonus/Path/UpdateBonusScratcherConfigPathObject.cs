/*
 * Holds one string, id, naming the scratcher config to update.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.bonus.Path
{
    [JsonSerialization]
    public class UpdateBonusScratcherConfigPathObject
    {
        public string id { get; set; }
    }
}
