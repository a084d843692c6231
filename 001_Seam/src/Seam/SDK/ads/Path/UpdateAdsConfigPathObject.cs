using Seam.SDK.Utils.Json;

namespace Seam.SDK.ads.Path
{
    /// <summary>
    /// The id of the ads config to update.
    /// </summary>
    [JsonSerialization]
    public class UpdateAdsConfigPathObject
    {
        public UpdateAdsConfigPathObject()
        {
        }
        public string id {get; set;}
    }
}
