/*
 * Condition that holds only when the injected win data reports a total win strictly above zero, so
 * a zero or negative total fails it.
 */
using Raltero.Common.Task;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.Providers;

namespace Diamond.Conditions
{
    [SPKCondition("DiamondRoyale.IsTotalWinMoreThanZero", false)]
    public class IsTotalWinMoreThanZeroCondition : ICondition
    {
        private readonly IWinDataProvider winDataProvider;

        public IsTotalWinMoreThanZeroCondition(IWinDataProvider winDataProvider)
        {
            this.winDataProvider = winDataProvider;
        }

        public bool isMet()
        {
            return winDataProvider.TotalWin > 0;
        }
    }
}
