/*
 * Raises an int multiplier to show, and a hide event.
 */
namespace Raltero.Slots.Keypad.Freespins.Multiplier {
    using System;

    public interface IAllWinMultiplierPM {

        event Action<int> ShowMultiplier;

        event Action HideMultiplier;
    }
}
