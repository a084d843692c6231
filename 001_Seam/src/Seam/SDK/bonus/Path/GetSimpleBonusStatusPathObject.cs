/*
 * Holds one string, type, selecting which simple bonus to check.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.bonus.Path
{
    [JsonSerialization]
    public class GetSimpleBonusStatusPathObject
    {
        public string type { get; set; }
    }
}
