/*
 * Condition met only when the free-spins model reports exactly zero remaining free spins; any
 * other count fails it.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace WildSavanna
{
    [SPKCondition("IsLastFreeSpin", false)]
    public class IsLastFreeSpinCondition : ICondition
    {
        private IFreeSpinsModel _freeSpinModel;

        public IsLastFreeSpinCondition(IFreeSpinsModel freeSpinModel)
        {
            _freeSpinModel = freeSpinModel;
        }
        
        public bool isMet()
        {
            return _freeSpinModel.RemainingFreeSpins == 0;
        }
    }
}
