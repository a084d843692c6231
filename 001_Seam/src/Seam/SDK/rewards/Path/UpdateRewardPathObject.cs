using Seam.SDK.Utils.Json;

namespace Seam.SDK.rewards.Path
{
    /// <summary>
    /// The name of the reward to update.
    /// </summary>
    [JsonSerialization]
    public class UpdateRewardPathObject
    {
        public UpdateRewardPathObject()
        {
        }
        public string name {get; set;}
    }
}
