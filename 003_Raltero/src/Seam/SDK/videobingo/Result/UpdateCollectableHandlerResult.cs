/*
 * Result of the collectable PUT; the client sets CollectibleResponseModel only when it receives an
 * Ok status.
 */
using Seam.SDK.Core;
using Seam.SDK.videobingo.Model;

namespace Seam.SDK.videobingo.Result
{
    public class UpdateCollectableHandlerResult : SeamBaseResult
    {
        public UpdateCollectableHandlerResult()
        {
        }

        public CollectibleResponseModel CollectibleResponseModel { get; set; }
    }
}
