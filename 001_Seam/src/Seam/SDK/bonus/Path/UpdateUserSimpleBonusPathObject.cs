/*
 * Holds two strings, type and userId, for a simple bonus update.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.bonus.Path
{
    [JsonSerialization]
    public class UpdateUserSimpleBonusPathObject
    {
        public string type { get; set; }
        public string userId { get; set; }
    }
}
