/*
 * Holds one string id and has no other members.
 */
using Seam.SDK.progression.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.progression.Path
{
    [JsonSerialization]
    public class GetProgressionTypePathObject
    {
        public string id { get; set; }
    }
}
