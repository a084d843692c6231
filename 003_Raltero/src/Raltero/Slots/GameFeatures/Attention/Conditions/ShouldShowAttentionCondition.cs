/*
 * Sequence condition that is met when the attention model finds the free-game symbol on the lowest
 * configured reel.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Zenject;

namespace Raltero.Slots.GameFeatures.Attention.Conditions
{
    [SPKCondition("ShouldShowAttentionCondition", false)]
    public class ShouldShowAttentionCondition : ICondition
    {
        private IAttentionAnimationModel _attentionAnimationModel;

        [Inject]
        public void Init(IAttentionAnimationModel attentionAnimationModel)
        {
            _attentionAnimationModel = attentionAnimationModel;
        }

        /// <summary>
        /// Reads the live grid on each call, so the result depends on when the sequence evaluates
        /// it.
        /// </summary>
        public bool isMet()
        {
            return _attentionAnimationModel.IsAttentionAnimationNeeded();
        }
    }
}
