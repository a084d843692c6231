using Seam.SDK.Utils.Json;

namespace Seam.SDK.winnerrush.Path
{
    /// <summary>
    /// The name of the configuration to read.
    /// </summary>
    [JsonSerialization]
    public class GetWinnerRushConfPathObject
    {
        public GetWinnerRushConfPathObject()
        {
        }
        public string name {get; set;}
    }
}
