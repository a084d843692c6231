/*
 * Holds one string, id, naming the bonus config to read.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.bonus.Path
{
    [JsonSerialization]
    public class ReadBonusConfigPathObject
    {
        public string id { get; set; }
    }
}
