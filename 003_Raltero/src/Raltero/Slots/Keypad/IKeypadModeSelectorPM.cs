/*
 * Raises a request for base game mode or for free spins mode.
 */
namespace Raltero.Slots.Keypad {
    using System;

    public interface IKeypadModeSelectorPM
    {
        event Action BaseGameModeRequested;

        event Action FreespinsModeRequested;
    }
}
