using Seam.SDK.Utils.Json;

namespace Seam.SDK.ads.Path
{
    /// <summary>
    /// The reward id to claim.
    /// </summary>
    [JsonSerialization]
    public class ClaimRewardPathObject
    {
        public ClaimRewardPathObject()
        {
        }
        public string id {get; set;}
    }
}
