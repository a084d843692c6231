/*
 * Replaces any symbol ID containing rand with the string stored in the current spin's
 * game-specific values under the same ID with Rand capitalised. For example, rand1 is looked up as
 * Rand1. Other IDs pass through unchanged.
 */
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Symbols;

namespace Raltero.Slots.GameFeatures.Mystery.SpinService
{
    public class MysterySymbolIDModifier : ISymbolIDModifier
    {
        private ISpinDataProvider _spinDataProvider;

        public MysterySymbolIDModifier(ISpinDataProvider spinDataProvider)
        {
            _spinDataProvider = spinDataProvider;
        }

        public string ModifySymbolID(string symbolId, int reelIndex)
        {
            if (!symbolId.Contains("rand"))
            {
                return symbolId;
            }
            else
            {
                return _spinDataProvider.CurrentSpinResult.GameSpecificValues[symbolId.Replace("rand", "Rand")].ToString();
            }
        }
    }
}
