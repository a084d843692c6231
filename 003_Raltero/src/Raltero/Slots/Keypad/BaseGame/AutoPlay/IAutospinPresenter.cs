/*
 * Subset of IAutoSpinButtonPM with the same autoplay state and spins-left events and the same
 * start and cancel requests, but without the enabled or counter events.
 */
namespace Raltero.Slots.Keypad.BaseGame.AutoPlay {
    using System;

    public interface IAutospinPresenter {

        event Action<bool> AutoplayStateUpdated;
        
        void RequestCancelAutoPlay();

        void RequestStartAutoSpins(int spinsRequested);

        event Action<int> SpinLeftUpdated;
    }
}
