/*
 * Switches the keypad view between base game mode and free spins mode.
 */
namespace Raltero.Slots.Keypad {

    public interface IKeypadModeSelectorExecutor
    {
        void ShowBaseGameMode();

        void ShowFreespinsMode();
    }
}
