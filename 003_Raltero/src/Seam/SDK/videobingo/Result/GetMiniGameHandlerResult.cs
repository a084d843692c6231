/*
 * Result of the minigame GET; the client fills MiniGameResponseModel only when the status is Ok.
 */
using Seam.SDK.Core;
using Seam.SDK.videobingo.Model;

namespace Seam.SDK.videobingo.Result
{
    public class GetMiniGameHandlerResult : SeamBaseResult
    {
        public GetMiniGameHandlerResult()
        {
        }

        public MiniGameResponseModel MiniGameResponseModel { get; set; }
    }
}
