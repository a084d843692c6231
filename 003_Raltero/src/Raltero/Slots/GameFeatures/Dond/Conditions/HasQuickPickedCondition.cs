/*
 * Passes the controller's quick-pick flag straight through; paired with
 * HasNotQuickPickedCondition, exactly one of the two is met for the same controller state.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("HasQuickPicked")]
    public class HasQuickPickedCondition : ICondition
    {
        private readonly DondMiniGameController _dondMiniGameController;

        public HasQuickPickedCondition(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }
		
        public bool isMet()
        {
            // Nothing is cached, so the result tracks the controller at call time.
            return _dondMiniGameController.HasQuickPicked();
        }
    }
}
