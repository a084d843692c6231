/*
 * Takes stop-spin and skip-win requests, and raises hide, show, enable and disable events for the
 * stop button.
 */
namespace Raltero.Slots.Keypad.BaseGame.StopButton {
    using System;

    public interface IStopSpinButtonPM
    {
        void RequestStopSpin();

        void RequestSkipWin();

        event Action HideRequested;

        event Action ShowRequested;

        event Action EnableRequested;

        event Action DisableRequested;
    }
}
