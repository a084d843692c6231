/*
 * JSON body returned by a successful setup call, holding two boolean flags.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.featureconfig.Model
{
    [JsonSerialization]
    public class FeatureconfigV1ConfigResponseModel
    {
        public bool enableSEAM { get; set; }
        public bool enableGDPR { get; set; }
    }
}
