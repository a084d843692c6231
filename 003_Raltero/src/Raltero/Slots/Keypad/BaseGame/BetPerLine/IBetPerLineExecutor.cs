/*
 * Enables and disables the bet per line control.
 */
namespace Raltero.Slots.Keypad.BaseGame.BetPerLine {

    public interface IBetPerLineExecutor
    {
        void Enable();

        void Disable();
    }
}
