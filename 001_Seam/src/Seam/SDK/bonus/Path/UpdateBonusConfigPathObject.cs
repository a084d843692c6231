/*
 * Holds one string, id, naming the bonus config to update.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.bonus.Path
{
    [JsonSerialization]
    public class UpdateBonusConfigPathObject
    {
        public string id { get; set; }
    }
}
