/*
 * Result of the power-up PUT; the client fills PowerUpResponseModel only when the status is Ok.
 */
using Seam.SDK.Core;
using Seam.SDK.videobingo.Model;

namespace Seam.SDK.videobingo.Result
{
    public class PutPowerUpHandlerResult : SeamBaseResult
    {
        public PutPowerUpHandlerResult()
        {
        }

        public PowerUpResponseModel PowerUpResponseModel { get; set; }
    }
}
