/*
 * Raises one parameterless event for each IKeypadExecutor method: hide, show, hide and show the
 * stop button, disable and enable.
 */
namespace Raltero.Slots.Keypad.BaseGame {
    using System;

    public interface IKeypadPM
    {
        event Action HideRequested;

        event Action ShowRequested;

        event Action HideStopButtonRequested;

        event Action ShowStopButtonRequested;

        event Action DisableRequested;

        event Action EnableRequested;
    }
}
