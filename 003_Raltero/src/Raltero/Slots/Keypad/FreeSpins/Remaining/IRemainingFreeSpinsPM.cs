/*
 * Raises the remaining free spins as two ints, the total free spins as one int, and audio play and
 * stop events.
 */
namespace Raltero.Slots.Keypad.Freespins.Remaining {
    using System;

    public interface IRemainingFreeSpinsPM {
        event Action<int, int> ShowRemainingFS;
        event Action<int> ShowTotalFS;

        event Action PlayAudio;

        event Action StopAudio;  
    }
}
