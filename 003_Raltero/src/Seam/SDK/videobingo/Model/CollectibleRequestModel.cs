using Seam.SDK.Utils.Json;

namespace Seam.SDK.videobingo.Model
{
    /// <summary>
    /// Request body for daubing a collectible: its id, how many, and the game version.
    /// </summary>
    [JsonSerialization]
    public class CollectibleRequestModel
    {
        public CollectibleRequestModel()
        {
        }

        public int? id { get; set; }

        public int? count { get; set; }

        public string gameVersion { get; set; }
    }
}
