/*
 * Pairs InitAnimator, which takes an IMainStepperAnimator, with an Animator getter, an IsReady
 * flag and an OnAnimatorInitialized event.
 */
namespace Raltero.Slots.MainAnimator.Stepper {
    using System;

    public interface IMainStepperAnimatorPresenter {
        event Action OnAnimatorInitialized;
        IMainStepperAnimator Animator { get; }
        bool IsReady { get; }
        void InitAnimator(IMainStepperAnimator mainStepperAnimator);
    }
}
