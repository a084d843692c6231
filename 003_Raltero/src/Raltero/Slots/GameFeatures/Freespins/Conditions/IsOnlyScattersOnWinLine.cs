/*
 * Condition that holds when the win data has exactly one win line and that line is a scatter
 * outcome. No lines, or several lines, make it false.
 */
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.GameFeatures.Freespins.Conditions
{
    [SPKCondition("IsOnlyScattersOnWinLine")]
    public class IsOnlyScattersOnWinLine : ICondition
    {
        private IWinDataProvider _winDataProvider;

        public IsOnlyScattersOnWinLine(IWinDataProvider winDataProvider)
        {
            _winDataProvider = winDataProvider;
        }

        public bool isMet()
        {
            return _winDataProvider.GetWinLines().Length == 1 && _winDataProvider.GetWinLines()[0].IsScatterOutcome;
        }
    }
}
