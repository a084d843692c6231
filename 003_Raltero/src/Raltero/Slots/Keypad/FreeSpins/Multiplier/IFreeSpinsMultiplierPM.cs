/*
 * Raises ShowMultiplier with an int multiplier value.
 */
namespace Raltero.Slots.Keypad.Freespins.Multiplier {
    using System;

    public interface IFreeSpinsMultiplierPM {
        
        event Action<int> ShowMultiplier;
    }
}
