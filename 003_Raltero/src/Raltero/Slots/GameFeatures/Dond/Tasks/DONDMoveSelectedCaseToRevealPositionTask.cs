/*
 * Sequence task DONDMoveSelectedCaseToRevealPosition that moves the currently selected case
 * through the controller's MoveSelectedCase. Complete is passed as the callback, so the sequence
 * holds until the controller reports that the move has finished.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
    [SPKTask("DONDMoveSelectedCaseToRevealPosition")]
    public class DONDMoveSelectedCaseToRevealPositionTask : AbstractTask
    {
        private readonly DondMiniGameController _dondMiniGameController;

        /// <summary>
        /// DONDMoveSelectedCaseToRevealPositionTask constructor
        /// </summary>
        /// <param name="dondMiniGameController">DondMiniGame controller </param>
        public DONDMoveSelectedCaseToRevealPositionTask(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }

        public override void Execute()
        {
            _dondMiniGameController.MoveSelectedCase(Complete);
        }
    }
}
