/*
 * Shows or hides the free spins keypad and enables or disables its spin button. Two delegates name
 * swaps between the FS button and the FS counter.
 */
namespace Raltero.Slots.Keypad.Freespins {

    public delegate void SwapFSButtonWithFSCounter();
    public delegate void SwapFSCounterWithFSButton();
    public interface IFreeSpinsKeypadExecutor
    {
        void Show();

        void Hide();

        void EnableSpinButton();

        void DisableSpinButton();
    }
}
