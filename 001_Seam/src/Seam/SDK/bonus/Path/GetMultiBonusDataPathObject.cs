/*
 * Holds one string, type, selecting which multi bonus to read.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.bonus.Path
{
    [JsonSerialization]
    public class GetMultiBonusDataPathObject
    {
        public string type { get; set; }
    }
}
