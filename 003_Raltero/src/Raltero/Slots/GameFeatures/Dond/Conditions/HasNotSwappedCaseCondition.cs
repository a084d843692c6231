/*
 * Met while the controller reports no swap, by negating HasSwapped; HasSwappedCaseCondition
 * returns the opposite for the same state.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("HasNotSwappedCase")]
    public class HasNotSwappedCaseCondition : ICondition
    {
        private readonly DondMiniGameController _dondMiniGameController;

        public HasNotSwappedCaseCondition(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }

        public bool isMet()
        {
            // Evaluated afresh on every call against the injected controller.
            return !_dondMiniGameController.HasSwapped();
        }
    }
}
