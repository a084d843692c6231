/*
 * Met whenever the controller is not in its final phase, negating IsFinalPhase;
 * IsFinalPhaseCondition is the counterpart.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("IsNotFinalPhase")]
    public class IsNotFinalPhaseCondition : ICondition
    {
        private readonly DondMiniGameController _dondMiniGameController;

        public IsNotFinalPhaseCondition(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }
		
        public bool isMet()
        {
            // The controller is asked at each evaluation; no state is stored here.
            return !_dondMiniGameController.IsFinalPhase();
        }
    }
}
