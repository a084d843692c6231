/*
 * Met when the mini-game controller reports a swap, passing HasSwapped through unchanged;
 * HasNotSwappedCaseCondition is its negation.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("HasSwappedCase")]
    public class HasSwappedCaseCondition : ICondition
    {
        private readonly DondMiniGameController _dondMiniGameController;

        public HasSwappedCaseCondition(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }

        public bool isMet()
        {
            // The controller is queried on each call rather than cached.
            return _dondMiniGameController.HasSwapped();
        }
    }
}
