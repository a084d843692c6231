/*
 * Met while the controller reports no peek, negating HasPeeked; its SPKCondition name
 * UserIsNotPeeking differs from the class name.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("UserIsNotPeeking")]
    public class IsUserNotPeekingCondition : ICondition
    {
        private readonly DondMiniGameController _dondMiniGameController;

        public IsUserNotPeekingCondition(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }
		
        public bool isMet()
        {
            // Opposite of IsUserPeekingCondition for the same controller state.
            return !_dondMiniGameController.HasPeeked();
        }
    }
}
