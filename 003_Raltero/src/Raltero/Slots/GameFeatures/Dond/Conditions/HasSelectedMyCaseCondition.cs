/*
 * Returns the controller's report of whether the player's own case has been chosen;
 * HasNotSelectedMyCaseCondition negates the same call.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("HasSelectedMyCase")]
    public class HasSelectedMyCaseCondition : ICondition
    {
        private readonly DondMiniGameController _dondMiniGameController;

        public HasSelectedMyCaseCondition(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }

        public bool isMet()
        {
            // Read live from the controller on every evaluation.
            return _dondMiniGameController.HasSelectedMyCase();
        }
    }
}
