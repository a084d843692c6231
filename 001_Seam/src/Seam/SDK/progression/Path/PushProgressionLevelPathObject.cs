/*
 * Carries just one string id, with no validation or defaults.
 */
using Seam.SDK.progression.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.progression.Path
{
    [JsonSerialization]
    public class PushProgressionLevelPathObject
    {
        public string id { get; set; }
    }
}
