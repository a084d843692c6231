using Seam.SDK.Utils.Json;

namespace Seam.SDK.rewards.Path
{
    /// <summary>
    /// Both values are required; a null one stops the call before any request.
    /// </summary>
    [JsonSerialization]
    public class DeassignRewardPathObject
    {
        public DeassignRewardPathObject()
        {
        }
        public string userId {get; set;}
        public string rewardId {get; set;}
    }
}
