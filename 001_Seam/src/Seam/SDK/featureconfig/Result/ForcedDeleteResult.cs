/*
 * Result of forcedDelete; callers read the status and body from the inherited response.
 */
using Seam.SDK.Core;

namespace Seam.SDK.featureconfig.Result
{
    public class ForcedDeleteResult : SeamBaseResult
    {
    }
}
