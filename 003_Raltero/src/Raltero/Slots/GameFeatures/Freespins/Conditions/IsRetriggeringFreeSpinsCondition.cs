/*
 * Condition that holds only when three checks all pass, evaluated left to right with
 * short-circuiting. IsFreespinsCondition must hold, meaning both the current and next state are
 * free spins, and the model must report HasRetriggerFeature and IsRetriggeringFreespins. The inner
 * condition is created through the instantiator so that it receives its own injection.
 */
using Zenject;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.GameFeatures.Freespins.Conditions
{
    [SPKCondition("RetriggeringFreeSpins")]
    public class IsRetriggeringFreeSpinsCondition : ICondition
    {
        private IFreeSpinsModel _freeSpinsModel;
        private IsFreespinsCondition _isFreespinsCondition;

        [Inject]
        public void Init(IInstantiator intantiator, IFreeSpinsModel freeSpinsModel)
        {
            _freeSpinsModel = freeSpinsModel;
            _isFreespinsCondition = intantiator.Instantiate<IsFreespinsCondition>();
        }

        public bool isMet()
        {
            return _isFreespinsCondition.isMet() && _freeSpinsModel.HasRetriggerFeature && _freeSpinsModel.IsRetriggeringFreespins;
        }
    }
}
