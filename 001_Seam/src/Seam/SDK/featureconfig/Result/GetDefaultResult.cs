/*
 * Result of getDefault with no parsed payload; the raw body stays in the inherited response.
 */
using Seam.SDK.Core;

namespace Seam.SDK.featureconfig.Result
{
    public class GetDefaultResult : SeamBaseResult
    {
    }
}
