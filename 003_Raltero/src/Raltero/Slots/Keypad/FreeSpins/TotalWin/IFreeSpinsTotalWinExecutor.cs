/*
 * Shows or resets the free spins total win display.
 */
namespace Raltero.Slots.Keypad.Freespins.TotalWin {

    public interface IFreeSpinsTotalWinExecutor {

        void Show();

        void Reset();
    }
}
