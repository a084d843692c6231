/*
 * Condition whose result is exactly the free-spins model's IsExitingFreeSpins flag. The model is
 * injected through Init.
 */
using Zenject;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.GameFeatures.Freespins.Conditions
{
    [SPKCondition("PreviousRoundFreespins")]
    public class IsPreviousRoundFreespinsCondition : ICondition
    {
        private IFreeSpinsModel _freeSpinsModel;

        [Inject]
        public void Init(IFreeSpinsModel freeSpinModel)
        {
            _freeSpinsModel = freeSpinModel;
        }

        public bool isMet()
        {
            return _freeSpinsModel.IsExitingFreeSpins;
        }
    }
}
