/*
 * Sequence task, registered as "MMResetTransitionAnimationTask", that hides the transition
 * animation object through the presenter. It completes immediately in the same frame.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    [SPKTask("MMResetTransitionAnimationTask")]
    public class MMTransitionResetTask : AbstractTask
    {
        private IMMTransitionAnimationPresenter _MMTransitionAnimationPresenter;
        
        [Inject]
        public void Init(IMMTransitionAnimationPresenter mMMTransitionAnimationPresenter)
        {
            _MMTransitionAnimationPresenter = mMMTransitionAnimationPresenter;
        }
        
        public override void Execute()
        {
            _MMTransitionAnimationPresenter.ResetAnimateTranstion();
            Complete();
        }
        
    }
}
