/*
 * Returns BlurredSymbol lists for all reels or for one reel index, with a blur toggle.
 */
using System.Collections.Generic;

namespace WildSavanna
{
    public interface ISymbolsProvider
    {
        List<BlurredSymbol> GetAllSymbols();
        List<BlurredSymbol> GetSymbolsOnReel(int reelIndex);
        bool BlurOn { get; set; }
    }
}
