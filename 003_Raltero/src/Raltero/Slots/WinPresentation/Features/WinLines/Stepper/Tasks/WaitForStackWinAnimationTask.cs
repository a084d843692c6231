/*
 * Waits until the main stepper animator enters its stacked-win state, or until a quick stop is
 * requested, whichever comes first. If a quick stop is already pending when the task runs, it
 * completes at once and subscribes to nothing.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.MainAnimator.Stepper;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Tasks
{
    [SPKTask("WaitForStackWinAnimation")]
    public class WaitForStackWinAnimationTask : AbstractTask
    {
        private readonly IMainStepperAnimatorPresenter _mainStepperAnimator;
        private readonly ISpinScheduler _scheduler;

        public WaitForStackWinAnimationTask(IMainStepperAnimatorPresenter mainStepperAnimator,
            ISpinScheduler scheduler)
        {
            _mainStepperAnimator = mainStepperAnimator;
            _scheduler = scheduler;
        }

        public override void Execute()
        {
            if (_scheduler.IsQuickStopRequested())
            {
                Complete();
                return;
            }

            _scheduler.QuickStopRequested += OnTaskEnded;
            _mainStepperAnimator.Animator.StackedWinStateEnter += OnStackWinEntered;
        }

        private void OnStackWinEntered()
        {
            OnTaskEnded();
        }

        private void OnTaskEnded()
        {
            // Both handlers are removed before Complete, so whichever signal arrives second cannot
            // complete the task again.
            _scheduler.QuickStopRequested -= OnTaskEnded;
            _mainStepperAnimator.Animator.StackedWinStateEnter -= OnStackWinEntered;

            Complete();
        }
    }
}
