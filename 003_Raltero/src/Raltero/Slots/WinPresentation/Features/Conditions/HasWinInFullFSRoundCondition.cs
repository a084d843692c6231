/*
 * Condition that is met when the free-spins model's game-specific values hold a non-null entry
 * under the running-total-win key, whatever that entry's amount is.
 */
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.Conditions
{
    public class HasWinInFullFSRoundCondition : ICondition
    {
        private IFreeSpinsModel provider;

        [Inject]
        public HasWinInFullFSRoundCondition(IFreeSpinsModel freeSpinsModel)
        {
            provider = freeSpinsModel;
        }

        public bool isMet()
        {
            return provider.GameSpecificValues[FreespinsValues.runningTotalWin.ToString()] != null;
        }
    }
}
