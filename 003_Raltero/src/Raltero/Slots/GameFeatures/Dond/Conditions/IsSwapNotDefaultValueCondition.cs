/*
 * Negates the controller's IsDefaultSwap check; the SPKCondition name is IsSwapNotNull, which
 * differs from the class name.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("IsSwapNotNull")]
    public class IsSwapNotDefaultValueCondition : ICondition
    {
        private readonly DondMiniGameController _dondMiniGameController;
        public IsSwapNotDefaultValueCondition(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }
        
        
        public bool isMet()
        {
            // Always the opposite of IsSwapDefaultValueCondition for the same controller state.
            return !_dondMiniGameController.IsDefaultSwap();
        }
    }
}
