/*
 * Sequence task DONDHideSelectedCases that tells the mini-game controller to hide the selected
 * cases. It completes as soon as HideSelectedCases returns, so it does not wait for any hiding
 * animation to finish.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
    [SPKTask("DONDHideSelectedCases")]
    public class DONDHideSelectedCasesTask : AbstractTask
    {
        private readonly DondMiniGameController _dondMiniGameController;

        /// <summary>
        /// DONDHideSelectedCasesTask constructor
        /// </summary>
        /// <param name="dondMiniGameController">DondMiniGame controller </param>
        public DONDHideSelectedCasesTask(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }

        public override void Execute()
        {
            _dondMiniGameController.HideSelectedCases();
            Complete();
        }
    }
}
