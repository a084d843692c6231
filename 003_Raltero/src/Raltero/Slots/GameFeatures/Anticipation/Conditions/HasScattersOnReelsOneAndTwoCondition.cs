/*
 * Condition met when the reel grid entries at indices 1 and 2 both contain the symbol id in
 * SCATTER_SYMBOL_ID; index 2 is read only if index 1 matches, and each check fetches the grid
 * again from the spin data provider.
 */
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.GameFeatures.Anticipation.Conditions
{
    public class HasScattersOnReelsOneAndTwoCondition : ICondition
    {
        private const string SCATTER_SYMBOL_ID = "S";
        private ISpinDataProvider spinDataProvider;
        
        [Inject]
        public void Init(ISpinDataProvider spinDataProvider)
        {
            this.spinDataProvider = spinDataProvider;
        }

        public bool isMet()
        {
            return HasScatterOnReel(1) && HasScatterOnReel(2);
        }

        private bool HasScatterOnReel(int reelIndex)
        {
            return spinDataProvider.GetReelGridSymbols()[reelIndex].Contains(SCATTER_SYMBOL_ID);
        }
    }
}
