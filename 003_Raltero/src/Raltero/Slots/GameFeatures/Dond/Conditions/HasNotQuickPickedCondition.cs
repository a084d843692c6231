/*
 * Negates the mini-game controller's quick-pick flag, so it is met until HasQuickPicked on the
 * controller returns true; HasQuickPickedCondition is its counterpart.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("HasNotQuickPicked")]
    public class HasNotQuickPickedCondition : ICondition
    {
        private readonly DondMiniGameController _dondMiniGameController;

        public HasNotQuickPickedCondition(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }
		
        public bool isMet()
        {
            // Reads controller state at each call; nothing is cached here.
            return !_dondMiniGameController.HasQuickPicked();
        }
    }
}
