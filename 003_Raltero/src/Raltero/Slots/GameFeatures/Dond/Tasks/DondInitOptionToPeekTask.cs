/*
 * Sequence task DONDInitOptionToPeek that starts the peek option through the controller's
 * OptionToPeek. Complete is passed as the callback, so the task stays open until the controller
 * invokes it.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
    [SPKTask("DONDInitOptionToPeek")]
    public class DONDInitOptionToPeekTask : AbstractTask
    {
        private readonly DondMiniGameController _dondMiniGameController;

        /// <summary>
        /// DONDInitOptionToPeekTask constructor
        /// </summary>
        /// <param name="dondMiniGameController">DondMiniGame controller </param>
        public DONDInitOptionToPeekTask(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }

        public override void Execute()
        {
            _dondMiniGameController.OptionToPeek(Complete);
        }
    }
}
