/*
 * Value type pairing each reel grid name with its per-reel symbol providers and the base bet. The
 * fields are readonly, but the dictionary is held by reference and its contents can still change.
 */
using System.Collections.Generic;
using Raltero.Slots.Reels.Models;

namespace Raltero.Slots.MathModel
{
    public struct MathModelVO
    {
        public readonly Dictionary<string, ReelSymbolsProvider[]> symbolsProviderMap;
        public readonly int BaseBet;

        public MathModelVO(Dictionary<string, ReelSymbolsProvider[]> symbolsProviderMap, int baseBet)
        {
            this.symbolsProviderMap = symbolsProviderMap;
            BaseBet = baseBet;
        }
    }
}
