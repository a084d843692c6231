/*
 * Its only data is a single string id property.
 */
using Seam.SDK.progression.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.progression.Path
{
    [JsonSerialization]
    public class DeleteProgressionTypePathObject
    {
        public string id { get; set; }
    }
}
