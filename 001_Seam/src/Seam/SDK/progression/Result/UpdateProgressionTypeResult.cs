/*
 * Like the level update result, it adds nothing to SeamBaseResult.
 */
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.progression.Result
{
    public class UpdateProgressionTypeResult : SeamBaseResult
    {
    }
}
