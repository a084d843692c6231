/*
 * Sequence task DONDMoveMyCaseToSelectedPosition that moves the player's own case to the selected
 * position through the controller. Complete is passed as the callback, so later tasks start only
 * after the controller reports that the move has finished.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
    [SPKTask("DONDMoveMyCaseToSelectedPosition")]
    public class DONDMoveMyCaseToSelectedPositionTask : AbstractTask
    {
        private readonly DondMiniGameController _dondMiniGameController;

        /// <summary>
        /// DONDMoveMyCaseToSelectedPositionTask constructor
        /// </summary>
        /// <param name="dondMiniGameController">DondMiniGame controller </param>
        public DONDMoveMyCaseToSelectedPositionTask(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }

        public override void Execute()
        {
            _dondMiniGameController.MoveMyCaseToSelectedPosition(Complete);
        }
    }
}
