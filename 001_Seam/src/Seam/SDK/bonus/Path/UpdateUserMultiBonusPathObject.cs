/*
 * Holds two strings, type and userId, for a multi bonus update.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.bonus.Path
{
    [JsonSerialization]
    public class UpdateUserMultiBonusPathObject
    {
        public string type { get; set; }
        public string userId { get; set; }
    }
}
