/*
 * Sequence condition that is the exact negation of IsAutoSpin: it is met whenever the auto spin
 * model has no spins left, including after cancellation or depletion.
 */
using Raltero.Modules.Games;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Sequences.Conditions;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Autoplay
{
    [SPKCondition("IsNotAutoSpin", false)]
    public class IsNotAutoSpinCondition : ICondition
    {
        private IAutoSpinModel model;

        [Inject]
        public void Init(IAutoSpinModel model)
        {
            this.model = model;
        }
        
        public bool isMet()
        {
            return !model.IsAutoSpins;
        }
    }
}
