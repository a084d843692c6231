/*
 * Met when the controller reports its swap value is the default, via IsDefaultSwap; its
 * SPKCondition name is IsSwapNull, not the class name.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("IsSwapNull")]
    public class IsSwapDefaultValueCondition : ICondition
    {
        private readonly DondMiniGameController _dondMiniGameController;
        public IsSwapDefaultValueCondition(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }
        
        
        public bool isMet()
        {
            // Read fresh from the controller on each call.
            return _dondMiniGameController.IsDefaultSwap();
        }
    }
}
