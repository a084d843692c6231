/*
 * Shows and hides the all-win multiplier.
 */
namespace Raltero.Slots.Keypad.Freespins.Multiplier {

    public interface IAllWinMultiplierExecutor {

        void Show();

        void Hide();
    }
}
