using Seam.SDK.Utils.Json;

namespace Seam.SDK.winnerrush.Path
{
    /// <summary>
    /// The name of the configuration to delete.
    /// </summary>
    [JsonSerialization]
    public class DeleteWinnerRushConfPathObject
    {
        public DeleteWinnerRushConfPathObject()
        {
        }
        public string name {get; set;}
    }
}
