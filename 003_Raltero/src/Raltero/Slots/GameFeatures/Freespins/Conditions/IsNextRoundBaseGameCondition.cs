/*
 * Condition that holds when the next game state equals the BASEGAME name, whatever the current
 * state is. It is therefore true both while the base game continues and on the spin that leaves
 * free spins.
 */
using Zenject;
using Raltero.Slots.GameStates;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.GameStates.SerializableConfig;


namespace Raltero.Slots.GameFeatures.Freespins.Conditions
{
    [SPKCondition("NextRoundBaseGame")]
    public class IsNextRoundBaseGameCondition : ICondition
    {
        private ISpinDataProvider spinData;

        [Inject]
        public void Init(ISpinDataProvider spinData)
        {
            this.spinData = spinData;
        }

        public bool isMet()
        {
            return GameModeEnum.BASEGAME.ToString() == spinData.NextGameState;
        }
    }
}
