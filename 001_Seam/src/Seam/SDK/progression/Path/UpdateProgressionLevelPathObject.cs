/*
 * Holds two strings, id and pos; pos is kept as text, not a number.
 */
using Seam.SDK.progression.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.progression.Path
{
    [JsonSerialization]
    public class UpdateProgressionLevelPathObject
    {
        public string id { get; set; }
        public string pos { get; set; }
    }
}
