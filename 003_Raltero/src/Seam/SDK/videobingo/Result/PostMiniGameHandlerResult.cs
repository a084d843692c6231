/*
 * Result of the minigame POST; the client fills MiniGameResponseModel only for an Ok status.
 */
using Seam.SDK.Core;
using Seam.SDK.videobingo.Model;

namespace Seam.SDK.videobingo.Result
{
    public class PostMiniGameHandlerResult : SeamBaseResult
    {
        public PostMiniGameHandlerResult()
        {
        }

        public MiniGameResponseModel MiniGameResponseModel { get; set; }
    }
}
