using Seam.SDK.Utils.Json;

namespace Seam.SDK.ads.Path
{
    /// <summary>
    /// The reward id to deny.
    /// </summary>
    [JsonSerialization]
    public class DenyRewardPathObject
    {
        public DenyRewardPathObject()
        {
        }
        public string id {get; set;}
    }
}
