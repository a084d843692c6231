/*
 * Requests a spin, and shows, hides, enables or disables the spin button.
 */
namespace Raltero.Slots.Keypad.BaseGame.SpinButton {

    public interface ISpinButtonExecutor
    {
        void RequestSpin();

        void Enable();

        void Disable();

        void Show();

        void Hide();
    }
}
