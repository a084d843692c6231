/*
 * Enables or disables the auto-spin button, and shows or hides its counter.
 */
namespace Raltero.Slots.Keypad.BaseGame.AutoPlay {

    public interface IAutoSpinButtonExecutor
    {
        void Enable();

        void Disable();

        void HideAutoSpinCounter();

        void ShowAutoSpinCounter();
    }
}
