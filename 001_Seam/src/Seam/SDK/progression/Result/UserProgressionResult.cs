/*
 * SeamBaseResult plus a ProgressionV1MyProgressionModel property, matching MyProgressionResult and
 * OverwriteProgressionResult.
 */
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.progression.Result
{
    public class UserProgressionResult : SeamBaseResult
    {
        public Seam.SDK.progression.Model.ProgressionV1MyProgressionModel ProgressionV1MyProgressionModel { get; set; }
    }
}
