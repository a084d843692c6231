/*
 * Adds a ProgressionV1MyProgressionModel property to SeamBaseResult; the overwrite and user
 * results share this shape.
 */
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.progression.Result
{
    public class MyProgressionResult : SeamBaseResult
    {
        public Seam.SDK.progression.Model.ProgressionV1MyProgressionModel ProgressionV1MyProgressionModel { get; set; }
    }
}
