/*
 * Same shape as MyProgressionResult: SeamBaseResult plus one ProgressionV1MyProgressionModel
 * property.
 */
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.progression.Result
{
    public class OverwriteProgressionResult : SeamBaseResult
    {
        public Seam.SDK.progression.Model.ProgressionV1MyProgressionModel ProgressionV1MyProgressionModel { get; set; }
    }
}
