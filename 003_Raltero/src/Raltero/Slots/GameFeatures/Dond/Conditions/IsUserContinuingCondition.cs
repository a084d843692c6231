/*
 * Met when the mini-game controller reports the player has continued, returning HasContinued
 * unchanged; the SPKCondition name is UserIsContinuing.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("UserIsContinuing")]
    public class IsUserContinuingCondition : ICondition
    {
        private readonly DondMiniGameController _dondMiniGameController;

        public IsUserContinuingCondition(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }
		
        public bool isMet()
        {
            // Evaluated against live controller state on every call.
            return _dondMiniGameController.HasContinued();
        }
    }
}
