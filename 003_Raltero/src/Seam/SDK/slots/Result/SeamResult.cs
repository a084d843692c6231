/*
 * Typed result wrappers passed to the slots client callbacks. Each pairs the raw SeamResponse,
 * which the client always sets, with a response model that is filled only when the status is Ok
 * and stays null otherwise. InitResult and InitGameResult carry the same init model, and
 * SpinResult and FreeSpinResult carry the same spin model.
 */
using Seam.SDK.Core;
using Seam.SDK.slots.Model;

namespace Seam.SDK.slots.Result
{
    public class ClaimResult : SeamBaseResult
    {
        public ClaimResult()
        {
        }

        public SlotsV1ClaimResponseModel SlotsV1ClaimResponseModel { get; set; }
    }
    
    public class FreeSpinResult : SeamBaseResult
    {
        public FreeSpinResult()
        {
        }

        public SlotsV1SpinResponseModel SlotsV1SpinResponseModel { get; set; }
    }
    
    public class GamesResult : SeamBaseResult
    {
        public GamesResult()
        {
        }

        public SlotsV1GamesResponseModel SlotsV1GamesResponseModel { get; set; }
    }
    
    public class InitGameResult : SeamBaseResult
    {
        public InitGameResult()
        {
        }

        public SlotsV1InitResponseModel SlotsV1InitResponseModel { get; set; }
    }
    
    public class InitResult : SeamBaseResult
    {
        public InitResult()
        {
        }

        public SlotsV1InitResponseModel SlotsV1InitResponseModel { get; set; }
    }
    
    public class SpinResult : SeamBaseResult
    {
        public SpinResult()
        {
        }

        public SlotsV1SpinResponseModel SlotsV1SpinResponseModel { get; set; }
    }
}
