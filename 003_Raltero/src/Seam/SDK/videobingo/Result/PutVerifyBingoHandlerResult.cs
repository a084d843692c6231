/*
 * Result of the bingo verification PUT; the client sets VerifyBingoResponseModel only on an Ok
 * status.
 */
using Seam.SDK.Core;
using Seam.SDK.videobingo.Model;

namespace Seam.SDK.videobingo.Result
{
    public class PutVerifyBingoHandlerResult : SeamBaseResult
    {
        public PutVerifyBingoHandlerResult()
        {
        }

        public VerifyBingoResponseModel VerifyBingoResponseModel { get; set; }
    }
}
