/*
 * Result of the minigame PUT; the client fills MiniGameResponseModel only for an Ok status.
 */
using Seam.SDK.Core;
using Seam.SDK.videobingo.Model;

namespace Seam.SDK.videobingo.Result
{
    public class UpdateMiniGameHandlerResult : SeamBaseResult
    {
        public UpdateMiniGameHandlerResult()
        {
        }

        public MiniGameResponseModel MiniGameResponseModel { get; set; }
    }
}
