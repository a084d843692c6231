/*
 * Holds a single string userId, the only value this object carries.
 */
using Seam.SDK.progression.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.progression.Path
{
    [JsonSerialization]
    public class UserProgressionPathObject
    {
        public string userId { get; set; }
    }
}
