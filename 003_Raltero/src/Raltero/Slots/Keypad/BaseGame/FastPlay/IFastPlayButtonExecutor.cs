/*
 * Enables and disables the fast play button.
 */
namespace Raltero.Slots.Keypad.BaseGame.FastPlay {

    public interface IFastPlayButtonExecutor
    {
        void Enable();

        void Disable();
    }
}
