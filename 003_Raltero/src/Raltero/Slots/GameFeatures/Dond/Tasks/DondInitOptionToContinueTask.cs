/*
 * Sequence task DONDInitOptionToContinue that asks the controller to offer the option to continue.
 * Complete is passed as the callback, so the sequence waits until the controller reports that this
 * step is over.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
    [SPKTask("DONDInitOptionToContinue")]
    public class DONDInitOptionToContinueTask : AbstractTask
    {
        private readonly DondMiniGameController _dondMiniGameController;

        /// <summary>
        /// DONDInitOptionToContinueTask constructor
        /// </summary>
        /// <param name="dondMiniGameController">DondMiniGame controller </param>
        public DONDInitOptionToContinueTask(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }

        public override void Execute()
        {
            _dondMiniGameController.InitOptionToContinue(Complete);
        }
    }
}
