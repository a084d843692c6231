/*
 * Sequence task registered as DONDDeselectCase that asks the shared mini-game controller to
 * deselect a case. Execute passes its own Complete as the callback, so the task stays open until
 * the controller invokes that callback.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
    [SPKTask("DONDDeselectCase")]
    public class DONDDeselectCaseTask : AbstractTask
    {
        private readonly DondMiniGameController _dondMiniGameController;

        /// <summary>
        /// DONDDeselectCaseTask constructor
        /// </summary>
        /// <param name="dondMiniGameController">DondMiniGame controller </param>
        public DONDDeselectCaseTask(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }

        public override void Execute()
        {
            _dondMiniGameController.DeselectCase(Complete);
        }
    }
}
