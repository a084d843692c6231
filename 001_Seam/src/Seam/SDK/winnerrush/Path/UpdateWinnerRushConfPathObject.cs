using Seam.SDK.Utils.Json;

namespace Seam.SDK.winnerrush.Path
{
    /// <summary>
    /// The name of the configuration to change.
    /// </summary>
    [JsonSerialization]
    public class UpdateWinnerRushConfPathObject
    {
        public UpdateWinnerRushConfPathObject()
        {
        }
        public string name {get; set;}
    }
}
