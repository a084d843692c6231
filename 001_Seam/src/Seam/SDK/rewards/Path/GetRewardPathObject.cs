using Seam.SDK.Utils.Json;

namespace Seam.SDK.rewards.Path
{
    /// <summary>
    /// The reward name; it is put into the path as given.
    /// </summary>
    [JsonSerialization]
    public class GetRewardPathObject
    {
        public GetRewardPathObject()
        {
        }
        public string name {get; set;}
    }
}
