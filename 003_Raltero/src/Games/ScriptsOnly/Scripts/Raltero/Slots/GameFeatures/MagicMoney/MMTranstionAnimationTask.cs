/*
 * Sequence task, registered as "MMRunTransitionAnimationTask", that activates the transition
 * animation object through the presenter. It completes right away rather than waiting for the
 * animation to play.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMRunTransitionAnimationTask")]
    public class MMTranstionAnimationTask : AbstractTask
    {
        private IMMTransitionAnimationPresenter _MMTransitionAnimationPresenter;
        
        [Inject]
        public void Init(IMMTransitionAnimationPresenter mMMTransitionAnimationPresenter)
        {
            _MMTransitionAnimationPresenter = mMMTransitionAnimationPresenter;
        }
        
        public override void Execute()
        {
            _MMTransitionAnimationPresenter.AnimateTranstion();
            Complete();
        }
    }
}
