/*
 * JSON request body for the setup call, carrying only a userId.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.featureconfig.Model
{
    [JsonSerialization]
    public class FeatureconfigV1ConfigRequestModel
    {
        public string userId { get; set; }
    }
}
