/*
 * Condition that holds only on the transition out of free spins: the current state is FREESPINS
 * and the next state is BASEGAME. Spin data arrives through Init, so isMet needs injection to have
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
    [SPKCondition("NextRoundExitFreespins")]
    public class IsNextRoundExitFreespinsCondition : ICondition
    {
        private ISpinDataProvider spinData;

        [Inject]
        public void Init(ISpinDataProvider spinData)
        {
            this.spinData = spinData;
        }

        public bool isMet()
        {
            return spinData.GameState == GameModeEnum.FREESPINS.ToString() && GameModeEnum.BASEGAME.ToString() == spinData.NextGameState;
        }
    }
}
