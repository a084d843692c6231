/*
 * Finds scatter symbols in the current spin's reel grid, which the spin data provider supplies as
 * one list of symbol IDs per reel. A scatter on Reel2 is what triggers the scatter attention
 * sequence.
 */
using Zenject;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Symbols;

namespace Raltero.Slots.GameFeatures.ScatterAttention
{
    public class AnimateScattersModel : IAnimateScattersModel
    {
        private ISpinDataProvider spinDataProvider;
        private ISymbolIDProvider availableSymbols;

        [Inject]
        public void Init(ISpinDataProvider spinDataProvider, ISymbolIDProvider availableSymbols)
        {
            this.spinDataProvider = spinDataProvider;
            this.availableSymbols = availableSymbols;
        }

        public bool IsScattersAnimationNeeded()
        {
            return GetRowScatterSymbol((int)Reel.Reel2) >= 0;
        }

        /// <summary>
        /// Returns the first row on the reel whose symbol ID equals the scatter ID, or -1 if there
        /// is none. For example, a reel of [A, S, S], where S is the scatter, gives 1.
        /// </summary>
        public int GetRowScatterSymbol(int reelIndex)
        {
            var symbolsCount = GetReelSymbols(reelIndex).Count;
            for (int i = 0; i < symbolsCount; i++)
            {
                // The grid is fetched again for each comparison, so the result reflects the
                // provider's data at call time.
                if (GetReelSymbols(reelIndex)[i] == availableSymbols.GetScatterSymbolID())
                {
                    return i;
                }
            }

            return -1;
        }

        private System.Collections.Generic.List<string> GetReelSymbols(int reelIndex)
        {
            var grid = spinDataProvider.GetReelGridSymbols();
            return grid[reelIndex];
        }
    }
}
