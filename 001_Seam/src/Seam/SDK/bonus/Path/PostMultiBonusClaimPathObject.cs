/*
 * Holds two strings: the multi bonus type and the prize to claim.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.bonus.Path
{
    [JsonSerialization]
    public class PostMultiBonusClaimPathObject
    {
        public string type { get; set; }
        public string prize { get; set; }
    }
}
