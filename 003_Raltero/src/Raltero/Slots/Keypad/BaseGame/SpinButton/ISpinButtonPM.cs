/*
 * Raises disable, enable, show and hide events, one for each ISpinButtonExecutor method apart from
 * RequestSpin.
 */
namespace Raltero.Slots.Keypad.BaseGame.SpinButton {
    using System;

    public interface ISpinButtonPM
    {
        event Action DisableRequested;

        event Action EnableRequested;

        event Action ShowRequested;

        event Action HideRequested;
    }
}
