using Seam.SDK.Utils.Json;

namespace Seam.SDK.rewards.Path
{
    /// <summary>
    /// The name of the reward to delete.
    /// </summary>
    [JsonSerialization]
    public class DeleteRewardPathObject
    {
        public DeleteRewardPathObject()
        {
        }
        public string name {get; set;}
    }
}
