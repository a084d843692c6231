/*
 * Holds the engine config reply; the client sets EngineConfigResponseModel only when the status is
 * Ok.
 */
using Seam.SDK.Core;
using Seam.SDK.videobingo.Model;

namespace Seam.SDK.videobingo.Result
{
    public class GetEngineConfigResult : SeamBaseResult
    {
        public GetEngineConfigResult()
        {
        }

        public EngineConfigResponseModel EngineConfigResponseModel { get; set; }
    }
}
