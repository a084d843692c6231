/*
 * Holds one page of progression type search results; skip, limit, count and total are nullable
 * doubles, and data lists ProgressionV1Model entries.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils.RestSharp.Attributes;

namespace Seam.SDK.progression.Model
{
    [JsonSerialization]
    public class ProgressionV1SearchModel
    {
        public double? skip { get; set; }
        public double? limit { get; set; }
        public double? count { get; set; }
        public double? total { get; set; }
        public List<ProgressionV1Model> data { get; set; }
    }
}
