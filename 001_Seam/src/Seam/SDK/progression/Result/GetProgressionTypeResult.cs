/*
 * Extends SeamBaseResult with a single ProgressionV1Model property, the same shape as
 * CreateProgressionTypeResult.
 */
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.progression.Result
{
    public class GetProgressionTypeResult : SeamBaseResult
    {
        public Seam.SDK.progression.Model.ProgressionV1Model ProgressionV1Model { get; set; }
    }
}
