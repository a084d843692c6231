/*
 * Condition that is met exactly when the injected anticipation model's IsPlaying() returns true;
 * Initialize must have run first.
 */
using Raltero.Slots.Sequences.Conditions;
using Zenject;

namespace Raltero.Slots.GameFeatures.Anticipation.Conditions
{
    public class CanHideAnticipation : ICondition
    {
        private IAnticipationModel anticipationModel;
        public bool isMet() { return anticipationModel.IsPlaying(); }

        [Inject]
        public void Initialize(IAnticipationModel anticipationModel)
        {
            this.anticipationModel = anticipationModel;
        }
    }
}
