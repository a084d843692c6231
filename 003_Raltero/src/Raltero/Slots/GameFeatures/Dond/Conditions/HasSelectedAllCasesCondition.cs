/*
 * Met once the mini-game controller reports every case selected, returning HasSelectedAllCases
 * unchanged; HasNotSelectedAllCasesCondition is the inverse.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("HasSelectedAllCases")]
    public class HasSelectedAllCasesCondition : ICondition
    {
        private readonly DondMiniGameController _dondMiniGameController;

        public HasSelectedAllCasesCondition(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }

        public bool isMet()
        {
            // Each call queries the controller, so the condition can flip as cases are picked.
            return _dondMiniGameController.HasSelectedAllCases();
        }
    }
}
