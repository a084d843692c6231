/*
 * Extends SeamBaseResult with one ProgressionV1Model property, which stays null until assigned.
 */
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.progression.Result
{
    public class CreateProgressionTypeResult : SeamBaseResult
    {
        public Seam.SDK.progression.Model.ProgressionV1Model ProgressionV1Model { get; set; }
    }
}
