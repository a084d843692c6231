/*
 * Holds two strings: the multi bonus type and the target userId.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.bonus.Path
{
    [JsonSerialization]
    public class DeleteMultiBonusPathObject
    {
        public string type { get; set; }
        public string userId { get; set; }
    }
}
