/*
 * Sequence task DONDInitOptionToSwap that starts the swap option through the controller's
 * OptionToSwap. Complete is passed as the callback, so the task stays open until the controller
 * invokes it.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
    [SPKTask("DONDInitOptionToSwap")]
    public class DONDInitOptionToSwapTask : AbstractTask
    {
        private readonly DondMiniGameController _dondMiniGameController;

        /// <summary>
        /// DONDInitOptionToSwapTask constructor
        /// </summary>
        /// <param name="dondMiniGameController">DondMiniGame controller </param>
        public DONDInitOptionToSwapTask(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }

        public override void Execute()
        {
            _dondMiniGameController.OptionToSwap(Complete);
        }
    }
}
