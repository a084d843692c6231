/*
 * Raises a long total win to show, and a reset request.
 */
namespace Raltero.Slots.Keypad.Freespins.TotalWin {
    using System;

    public interface IFreeSpinsTotalWinPM {

        event Action<long> ShowTotalWin;

        event Action ResetRequested;
    }
}
