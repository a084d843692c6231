/*
 * Binds a stepper reels view to its presenter and takes notice when a spin completes.
 */
using Raltero.Slots.Reels.Stepper.Views;

namespace Raltero.Slots.Reels.Stepper {
    public interface IReelsContainerStepperPresenter {
        void InitView(IReelsContainerStepperView reelsContainerStepperView);
        void NotifySpinCompleted();
    }
}
