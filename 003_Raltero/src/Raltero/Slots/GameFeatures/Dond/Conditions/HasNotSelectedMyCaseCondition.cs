/*
 * Met while the controller reports that the player's own case is still unselected; it inverts
 * HasSelectedMyCase and mirrors HasSelectedMyCaseCondition.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("HasNotSelectedMyCase")]
    public class HasNotSelectedMyCaseCondition : ICondition
    {
        private readonly DondMiniGameController _dondMiniGameController;

        public HasNotSelectedMyCaseCondition(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }

        public bool isMet()
        {
            // No state is kept here; each call asks the controller again.
            return !_dondMiniGameController.HasSelectedMyCase();
        }
    }
}
