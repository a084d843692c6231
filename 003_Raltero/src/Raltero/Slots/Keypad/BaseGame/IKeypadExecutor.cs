/*
 * Shows, hides, enables and disables the keypad, and shows or hides its stop button.
 */
namespace Raltero.Slots.Keypad.BaseGame {

    public interface IKeypadExecutor
    {
        void Hide();

        void Show();

        void HideStopButton();

        void ShowStopButton();

        void Disable();

        void Enable();
    }
}
