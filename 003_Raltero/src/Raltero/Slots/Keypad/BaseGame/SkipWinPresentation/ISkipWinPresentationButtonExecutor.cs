/*
 * Shows, hides, enables and disables the skip win presentation button.
 */
namespace Raltero.Slots.Keypad.BaseGame.SkipWinPresentation {

    public interface ISkipWinPresentationButtonExecutor
    {
        void Hide();

        void Show();

        void Disable();

        void Enable();
    }
}
