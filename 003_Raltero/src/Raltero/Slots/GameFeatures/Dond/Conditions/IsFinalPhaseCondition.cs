/*
 * Passes the mini-game controller's final-phase flag through unchanged; IsNotFinalPhaseCondition
 * returns its negation for the same state.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("IsFinalPhase")]
    public class IsFinalPhaseCondition : ICondition
    {
        private readonly DondMiniGameController _dondMiniGameController;

        public IsFinalPhaseCondition(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }
		
        public bool isMet()
        {
            // Queried on every call, so it follows the controller's current phase.
            return _dondMiniGameController.IsFinalPhase();
        }
    }
}
