/*
 * Adds a ProgressionV1LevelSearchModel property to SeamBaseResult, holding one page of levels
 * along with its skip, limit, count and total.
 */
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;
using Seam.SDK.Utils.RestSharp.Attributes;

namespace Seam.SDK.progression.Result
{
    public class SearchProgressionLevelResult : SeamBaseResult
    {
        public Seam.SDK.progression.Model.ProgressionV1LevelSearchModel ProgressionV1LevelSearchModel { get; set; }
    }
}
