/*
 * Sequence task DONDInitBankerOffer that starts the banker offer on the mini-game controller.
 * Complete is passed as the callback, so the sequence waits until the controller reports that the
 * offer step is done.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
    [SPKTask("DONDInitBankerOffer")]
    public class DONDInitBankerOfferTask : AbstractTask
    {
        private readonly DondMiniGameController _dondMiniGameController;

        /// <summary>
        /// DONDInitBankerOfferTask constructor
        /// </summary>
        /// <param name="dondMiniGameController">DondMiniGame controller </param>
        public DONDInitBankerOfferTask(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }

        public override void Execute()
        {
            _dondMiniGameController.InitBankerOffer(Complete);
        }
    }
}
