using Seam.SDK.Utils.Json;

namespace Seam.SDK.ads.Path
{
    /// <summary>
    /// The placement id a reward id is requested for.
    /// </summary>
    [JsonSerialization]
    public class RequestRewardIdPathObject
    {
        public RequestRewardIdPathObject()
        {
        }
        public string id {get; set;}
    }
}
