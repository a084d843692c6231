/*
 * Condition met when each of the grid's first four reel entries, indices 0 to 3, contains the
 * symbol id in SCATTER_SYMBOL_ID. The && chain stops at the first reel without it, so later reels
 * aren't read, and each check fetches the reel grid again from the spin data provider.
 */
using System;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.GameFeatures.Anticipation.Conditions
{
    [SPKCondition("HasFreespinsOnFirstFourReels", isNot: false)]
    [Obsolete("Use has symbol on reel variants.")]
    public class HasFreespinsOnFirstFourReelsCondition : ICondition
    {
        private const string SCATTER_SYMBOL_ID = "FG";
        private ISpinDataProvider spinDataProvider;
        
        [Inject]
        public void Init(ISpinDataProvider spinDataProvider)
        {
            this.spinDataProvider = spinDataProvider;
        }

        public bool isMet()
        {
            
            return HasFreespinSymbol(0) && HasFreespinSymbol(1) && HasFreespinSymbol(2) && HasFreespinSymbol(3);
        }

        private bool HasFreespinSymbol(int reelIndex)
        {
            return spinDataProvider.GetReelGridSymbols()[reelIndex].Contains(SCATTER_SYMBOL_ID);
        }
    }
}
