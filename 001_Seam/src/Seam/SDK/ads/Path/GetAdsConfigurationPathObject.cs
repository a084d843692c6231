using Seam.SDK.Utils.Json;

namespace Seam.SDK.ads.Path
{
    /// <summary>
    /// Path values for the game ads configuration.
    /// </summary>
    [JsonSerialization]
    public class GetAdsConfigurationPathObject
    {
        public GetAdsConfigurationPathObject()
        {
        }
    }
}
