/*
 * Result of update; FeatureConfigModel carries the record returned on Ok and is null otherwise.
 */
using Seam.SDK.Core;
using Seam.SDK.featureconfig.Model;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.featureconfig.Result
{
    public class UpdateResult : SeamBaseResult
    {
        public FeatureConfigModel FeatureConfigModel { get; set; }
    }
}
