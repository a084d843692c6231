/*
 * Met while the mini-game controller reports that not all cases are selected, the inverse of
 * HasSelectedAllCasesCondition.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("HasNotSelectedAllCases")]
    public class HasNotSelectedAllCasesCondition : ICondition
    {
        private readonly DondMiniGameController _dondMiniGameController;

        public HasNotSelectedAllCasesCondition(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }

        public bool isMet()
        {
            // State is read live from the injected controller at each call, so the result changes
            // as selection progresses.
            return !_dondMiniGameController.HasSelectedAllCases();
        }
    }
}
