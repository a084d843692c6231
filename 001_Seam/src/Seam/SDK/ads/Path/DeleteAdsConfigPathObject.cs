using Seam.SDK.Utils.Json;

namespace Seam.SDK.ads.Path
{
    /// <summary>
    /// The id of the ads config to delete.
    /// </summary>
    [JsonSerialization]
    public class DeleteAdsConfigPathObject
    {
        public DeleteAdsConfigPathObject()
        {
        }
        public string id {get; set;}
    }
}
