/*
 * Raises hide and show events, a bool for the spin button's enabled state, and a bool for swapping
 * the FS button with the counter.
 */
namespace Raltero.Slots.Keypad.Freespins {
    using System;

    public interface IFreeSpinsKeypadPM
    {
        event Action HideRequested;

        event Action ShowRequested;

        event Action<bool> UpdateSpinButtonEnabled;

        event Action<bool> OnSwapFSButtonWithFSCounter;
    }
}
