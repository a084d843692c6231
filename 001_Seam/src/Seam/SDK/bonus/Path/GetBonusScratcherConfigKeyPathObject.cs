/*
 * Holds one string, key, used to look up a scratcher config.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.bonus.Path
{
    [JsonSerialization]
    public class GetBonusScratcherConfigKeyPathObject
    {
        public string key { get; set; }
    }
}
