/*
 * Clears the game toaster.
 */
namespace Raltero.Slots.Keypad.Toasters {

    public interface IGameToasterExecutor {

        void Clear();
    }
}
