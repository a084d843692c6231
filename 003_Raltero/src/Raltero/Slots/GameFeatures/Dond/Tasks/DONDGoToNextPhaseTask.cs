/*
 * Sequence task DONDGoToNextPhase that moves the mini-game controller on to its next phase. It
 * calls Complete as soon as GoToNextPhase returns, without waiting on a callback, so the next task
 * starts right away.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
    [SPKTask("DONDGoToNextPhase")]
    public class DONDGoToNextPhaseTask : AbstractTask
    {
        private readonly DondMiniGameController _dondMiniGameController;

        /// <summary>
        /// DONDGoToNextPhaseTask constructor
        /// </summary>
        /// <param name="dondMiniGameController">DondMiniGame controller </param>
        public DONDGoToNextPhaseTask(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }

        public override void Execute()
        {
            _dondMiniGameController.GoToNextPhase();
            Complete();
        }
    }
}
