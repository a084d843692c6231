/*
 * Takes requests to start a given number of auto-spins or to cancel them. Raises events for the
 * autoplay state, spins left, enabled state and counter visibility.
 */
namespace Raltero.Slots.Keypad.BaseGame.AutoPlay {
    using System;

    public interface IAutoSpinButtonPM
    {
        event Action<bool> AutoplayStateUpdated;

        void RequestCancelAutoPlay();

        void RequestStartAutoSpins(int spinsRequested);

        event Action<int> SpinLeftUpdated;

        event Action<bool> EnabledUpdated;

        event Action<bool> AutoSpinsCounterVisibilityRequested;
    }
}
