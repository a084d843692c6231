/*
 * Holds one string, key, used to look up a bonus config.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.bonus.Path
{
    [JsonSerialization]
    public class GetBonusConfigByKeyPathObject
    {
        public string key { get; set; }
    }
}
