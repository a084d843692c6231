/*
 * Shows, hides, enables and disables the stop button.
 */
namespace Raltero.Slots.Keypad.BaseGame.StopButton {

    public interface IStopButtonExecutor
    {
        void Show();

        void Hide();

        void Enable();

        void Disable();
    }
}
