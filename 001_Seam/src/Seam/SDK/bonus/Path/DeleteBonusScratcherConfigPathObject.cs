/*
 * Holds one string, id, naming the scratcher config to delete.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.bonus.Path
{
    [JsonSerialization]
    public class DeleteBonusScratcherConfigPathObject
    {
        public string id { get; set; }
    }
}
