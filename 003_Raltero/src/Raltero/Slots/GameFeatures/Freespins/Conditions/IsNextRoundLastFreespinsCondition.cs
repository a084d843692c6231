/*
 * Condition that holds when the free-spins model reports exactly one remaining free spin. Zero
 * remaining spins, or more than one, makes it false.
 */
using Zenject;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.GameFeatures.Freespins.Conditions
{
    [SPKCondition("NextRoundLastFreespins")]
    public class IsNextRoundLastFreespinsCondition : ICondition
    {
        private IFreeSpinsModel _freeSpinModel;

        [Inject]
        public void Init(IFreeSpinsModel freeSpinModel)
        {
            _freeSpinModel = freeSpinModel;
        }

        public bool isMet()
        {
            return _freeSpinModel.RemainingFreeSpins == 1;
        }
    }
}
