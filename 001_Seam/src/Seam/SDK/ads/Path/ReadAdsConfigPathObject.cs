using Seam.SDK.Utils.Json;

namespace Seam.SDK.ads.Path
{
    /// <summary>
    /// The id of the ads config to read.
    /// </summary>
    [JsonSerialization]
    public class ReadAdsConfigPathObject
    {
        public ReadAdsConfigPathObject()
        {
        }
        public string id {get; set;}
    }
}
