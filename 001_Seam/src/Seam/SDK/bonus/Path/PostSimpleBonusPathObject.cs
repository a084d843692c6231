/*
 * Holds one string, type, naming the simple bonus to post.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.bonus.Path
{
    [JsonSerialization]
    public class PostSimpleBonusPathObject
    {
        public string type { get; set; }
    }
}
