/*
 * Condition that holds only when both the current and the next game state equal the FREESPINS
 * name, so it is false on the spin that leaves free spins. The comparison uses the enum's ToString
 * text and is ordinal and case-sensitive.
 */
using Zenject;
using Raltero.Slots.GameStates;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.GameFeatures.Freespins.Conditions
{
    [SPKCondition("IsFreeSpins")]
    public class IsFreespinsCondition : ICondition
    {
        private ISpinDataProvider spinData;

        [Inject]
        public void Init(ISpinDataProvider spinData)
        {
            this.spinData = spinData;
        }

        public bool isMet()
        {
            return GameModeEnum.FREESPINS.ToString() == spinData.GameState
                && GameModeEnum.FREESPINS.ToString() == spinData.NextGameState;
        }
    }
}
