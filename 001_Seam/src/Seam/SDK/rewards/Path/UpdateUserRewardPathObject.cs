using Seam.SDK.Utils.Json;

namespace Seam.SDK.rewards.Path
{
    /// <summary>
    /// The user whose reward is updated.
    /// </summary>
    [JsonSerialization]
    public class UpdateUserRewardPathObject
    {
        public UpdateUserRewardPathObject()
        {
        }
        public string userId {get; set;}
    }
}
