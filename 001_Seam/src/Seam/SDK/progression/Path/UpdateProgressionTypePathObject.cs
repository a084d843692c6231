/*
 * Holds one string id, the same shape as the get and delete objects.
 */
using Seam.SDK.progression.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.progression.Path
{
    [JsonSerialization]
    public class UpdateProgressionTypePathObject
    {
        public string id { get; set; }
    }
}
