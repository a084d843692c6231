/*
 * Condition that is met when the spin data names FREESPINS as the next game state.
 */
using System;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace WildSavanna
{
    [SPKCondition("HasFreeSpins", false)]
    public class HasFreeSpins : ICondition
    {
        private ISpinDataProvider _spinDataProvider;
        
        public HasFreeSpins(ISpinDataProvider spinDataProvider)
        {
            _spinDataProvider = spinDataProvider;
        }

        public bool isMet()
        {
            string nextGameState = _spinDataProvider.NextGameState;
            // The match ignores case, so "FreeSpins" also counts; a null or empty state never
            // meets the condition.
            return !string.IsNullOrEmpty(nextGameState) && nextGameState.Equals("FREESPINS", StringComparison.OrdinalIgnoreCase);
        }
    }
}
