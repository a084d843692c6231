/*
 * Condition that holds whenever the next game state equals the FREESPINS name, whatever the
 * current state is. It covers both entering free spins and continuing them.
 */
using Zenject;
using Raltero.Slots.GameStates;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.GameFeatures.Freespins.Conditions
{
    [SPKCondition("NextRoundFreespins")]
    public class IsNextRoundFreespinsCondition : ICondition
    {
        private ISpinDataProvider spinData;

        [Inject]
        public void Init(ISpinDataProvider spinData)
        {
            this.spinData = spinData;
        }

        public bool isMet()
        {
            return GameModeEnum.FREESPINS.ToString() == spinData.NextGameState;
        }
    }
}
