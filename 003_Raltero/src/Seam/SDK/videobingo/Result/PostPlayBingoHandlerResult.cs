/*
 * Holds the play bingo reply; PlayBingoResponseModel stays unset unless the client saw an Ok
 * status.
 */
using Seam.SDK.Core;
using Seam.SDK.videobingo.Model;

namespace Seam.SDK.videobingo.Result
{
    public class PostPlayBingoHandlerResult : SeamBaseResult
    {
        public PostPlayBingoHandlerResult()
        {
        }

        public PlayBingoResponseModel PlayBingoResponseModel { get; set; }
    }
}
