using Seam.SDK.Utils.Json;

namespace Seam.SDK.ads.Path
{
    /// <summary>
    /// The reward id to remove.
    /// </summary>
    [JsonSerialization]
    public class RemoveRewardPathObject
    {
        public RemoveRewardPathObject()
        {
        }
        public string id {get; set;}
    }
}
