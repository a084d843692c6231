/*
 * Sequence condition that holds when the current spin result has at least one win line flagged as
 * a jackpot.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.ProgressiveJackpot
{
    [SPKCondition("IsSpinResultJackpot", false)]
    public class IsSpinResultJackpotCondition : ICondition
    {
        private ISpinDataProvider _spinDataProvider;
        
        public IsSpinResultJackpotCondition(ISpinDataProvider spinDataProvider)
        {
            _spinDataProvider = spinDataProvider;
        }

        public bool isMet()
        {
            // With no spin result yet, the condition is false, not an error.
            if (_spinDataProvider.CurrentSpinResult == null) return false;
            
            var winLinesData = _spinDataProvider.CurrentSpinResult.WinData.WinLines;

            var isJackpot = false;
            
            // Stops at the first jackpot line; an empty win-line list leaves the result false.
            foreach (var winLineVo in winLinesData)
            {
                if (winLineVo.IsJackpot)
                {
                    isJackpot = true;
                    break;
                }
            }

            return isJackpot;
        }
    }
}
