/*
 * Holds two strings, type and userId, naming the simple bonus.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.bonus.Path
{
    [JsonSerialization]
    public class DeleteSimpleBonusPathObject
    {
        public string type { get; set; }
        public string userId { get; set; }
    }
}
