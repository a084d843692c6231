/*
 * Condition that holds only on the transition into free spins: the current state is BASEGAME and
 * the next state is FREESPINS. Spin data arrives through Init, so isMet needs injection to have
 * run first.
 */
using Zenject;
using Raltero.Slots.UnityServices.Modules;
using Raltero.Slots.GameStates;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.GameFeatures.Freespins.Conditions
{
    [SPKCondition("NextRoundEnterFreespins")]
    public class IsNextRoundEnterFreespinsCondition : ICondition
    {
        private ISpinDataProvider spinData;

        [Inject]
        public void Init(ISpinDataProvider spinData)
        {
            this.spinData = spinData;
        }

        public bool isMet()
        {
            return spinData.GameState == GameModeEnum.BASEGAME.ToString() && GameModeEnum.FREESPINS.ToString() == spinData.NextGameState;
        }
    }
}
