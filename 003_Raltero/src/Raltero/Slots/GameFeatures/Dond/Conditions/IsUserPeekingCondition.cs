/*
 * Passes the controller's HasPeeked result through and carries the SPKCondition name
 * UserIsPeeking; IsUserNotPeekingCondition negates it.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("UserIsPeeking")]
    public class IsUserPeekingCondition : ICondition
    {
        private readonly DondMiniGameController _dondMiniGameController;

        public IsUserPeekingCondition(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }
		
        public bool isMet()
        {
            // Read from the controller each time it is evaluated.
            return _dondMiniGameController.HasPeeked();
        }
    }
}
