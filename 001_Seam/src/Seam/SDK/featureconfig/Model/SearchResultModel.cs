/*
 * A paged search response: skip, limit, count and total arrive as nullable doubles, and data holds
 * the matching feature configuration records.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.featureconfig.Model
{
    [JsonSerialization]
    public class SearchResultModel
    {
        public double? skip { get; set; }
        public double? limit { get; set; }
        public double? count { get; set; }
        public double? total { get; set; }
        public List<FeatureConfigModel> data { get; set; }
    }
}
