/*
 * Sequence task DONDInitFinalResult that starts the final-result step on the mini-game controller.
 * Complete is passed in as the callback, so the task finishes only when the controller invokes it.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
    [SPKTask("DONDInitFinalResult")]
    public class DONDInitFinalResultTask : AbstractTask
    {
        private readonly DondMiniGameController _dondMiniGameController;

        /// <summary>
        /// DONDInitFinalResultTask constructor
        /// </summary>
        /// <param name="dondMiniGameController">DondMiniGame controller </param>
        public DONDInitFinalResultTask(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }

        public override void Execute()
        {
            _dondMiniGameController.InitFinalResult(Complete);
        }
    }
}
