/*
 * Holds the initial state reply; the client sets InitialStateResponseModel only on an Ok status.
 */
using Seam.SDK.Core;
using Seam.SDK.videobingo.Model;

namespace Seam.SDK.videobingo.Result
{
    public class GetInitialStateResult : SeamBaseResult
    {
        public GetInitialStateResult()
        {
        }

        public InitialStateResponseModel InitialStateResponseModel { get; set; }
    }
}
