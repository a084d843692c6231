/*
 * Holds one string, id, naming the bonus config to delete.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.bonus.Path
{
    [JsonSerialization]
    public class DeleteBonusConfigPathObject
    {
        public string id { get; set; }
    }
}
