using Seam.SDK.Utils.Json;

namespace Seam.SDK.rewards.Path
{
    /// <summary>
    /// All three are text, so skip and limit are given as e.g. "0" and "20".
    /// </summary>
    [JsonSerialization]
    public class GetUserRewardsPathObject
    {
        public GetUserRewardsPathObject()
        {
        }
        public string status {get; set;}
        public string skip {get; set;}
        public string limit {get; set;}
    }
}
