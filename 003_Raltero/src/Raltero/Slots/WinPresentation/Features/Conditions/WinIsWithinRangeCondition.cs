/*
 * Checks that the total win lies between configured inclusive bounds. A negative bound switches
 * off that side of the check.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.WinPresentation.Features.Conditions
{
    [SPKCondition("WinIsWithinRange", Description = "Returns true if total win is within specified range.")]
    [SPKParameter("Min value", typeof(int), Index = 0)]
    [SPKParameter("Max value", typeof(int), Index = 1)]
    public class WinIsWithinRangeCondition : ICondition
    {
        private long minValue;
        private long maxValue;

        private IWinDataProvider winDataProvider;

        public WinIsWithinRangeCondition(int minValue, int maxValue, IWinDataProvider winDataProvider)
        {
            this.minValue = minValue;
            this.maxValue = maxValue;
            this.winDataProvider = winDataProvider;
        }

        public bool isMet()
        {
            var winValue = winDataProvider.TotalWin;
            var condition = true;
            // Example with min 100 and max -1: a win of 50 fails, while 5000 passes because the
            // upper bound is disabled. Both bounds are inclusive, so a win of exactly 100 passes.
            if (minValue >= 0 && winValue < minValue)
            {
                condition = false;
            }
            else if (maxValue >= 0 && winValue > maxValue)
            {
                condition = false;
            }
            return condition;
        }
    }
}
