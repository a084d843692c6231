/*
 * Sequence task DONDMoveFinalCase that asks the controller to move the final case into the reveal
 * position. Complete is the callback, so the sequence waits until the controller signals that the
 * move is done.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
    [SPKTask("DONDMoveFinalCase")]
    public class DONDMoveFinalCaseTask : AbstractTask
    {
        private readonly DondMiniGameController _dondMiniGameController;

        /// <summary>
        /// DONDMoveFinalCaseTask constructor
        /// </summary>
        /// <param name="dondMiniGameController">DondMiniGame controller </param>
        public DONDMoveFinalCaseTask(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }

        public override void Execute()
        {
            _dondMiniGameController.MoveFinalCaseToRevealPosition(Complete);
        }

    }
}
