/*
 * Sequence condition that is met while the auto spin model has spins left, reading the count again
 * on every evaluation.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Zenject;

namespace Raltero.Slots.GameFeatures.Autoplay
{
    [SPKCondition("IsAutoSpin", false)]
    public class IsAutoSpinCondition : ICondition
    {
        private IAutoSpinModel model;

        [Inject]
        public void Init(IAutoSpinModel model)
        {
            this.model = model;
        }
        
        public bool isMet()
        {
            return model.IsAutoSpins;
        }
    }
}
