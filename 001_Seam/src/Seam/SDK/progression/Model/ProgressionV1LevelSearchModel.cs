/*
 * Holds one page of level search results: skip, limit, count and total are nullable doubles, and
 * data lists ProgressionV1LevelModel entries.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils.RestSharp.Attributes;

namespace Seam.SDK.progression.Model
{
    [JsonSerialization]
    public class ProgressionV1LevelSearchModel
    {
        public double? skip { get; set; }
        public double? limit { get; set; }
        public double? count { get; set; }
        public double? total { get; set; }
        public List<ProgressionV1LevelModel> data { get; set; }
    }
}
