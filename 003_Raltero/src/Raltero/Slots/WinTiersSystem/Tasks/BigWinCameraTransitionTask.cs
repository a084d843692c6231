/*
 * A sequence task that sets the main stepper animator's "BigWin" bool and then completes at once.
 * The bool is true for TRANSITION_IN and false for any other transition value. The sequence moves
 * on without waiting for the camera animation to play.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.MainAnimator.Stepper;
using Raltero.Slots.Sequences;
using System;

namespace Raltero.Slots.WinTiersSystem.Tasks
{
    [SPKTask("BigWinCameraTransition")]
    [SPKParameter("Transition", typeof(BigWinCameraTransitions))]
    public class BigWinCameraTransitionTask : AbstractTask
    {
        private BigWinCameraTransitions _transition;
        private IMainStepperAnimatorPresenter _animatorPresenter;
        public BigWinCameraTransitionTask(BigWinCameraTransitions transition, IMainStepperAnimatorPresenter animatorPResenter)
        {
            _transition = transition;
            _animatorPresenter = animatorPResenter;
        }

        public override void Execute()
        {
            _animatorPresenter.Animator.Component.SetBool("BigWin", _transition.Equals(BigWinCameraTransitions.TRANSITION_IN));
            Complete();
        }
    }
}
