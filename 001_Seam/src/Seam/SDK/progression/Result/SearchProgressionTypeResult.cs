/*
 * Adds a ProgressionV1SearchModel property to SeamBaseResult, giving one page of progression types
 * together with its paging counters.
 */
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils.RestSharp.Attributes;

namespace Seam.SDK.progression.Result
{
    public class SearchProgressionTypeResult : SeamBaseResult
    {
        public Seam.SDK.progression.Model.ProgressionV1SearchModel ProgressionV1SearchModel { get; set; }
    }
}
