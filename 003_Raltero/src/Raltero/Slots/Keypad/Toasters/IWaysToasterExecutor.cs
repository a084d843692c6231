/*
 * Shows a scatter bucks pay amount with a colorOffset that defaults to 0, shows that the bonus
 * round ended, and clears the ways toaster.
 */
namespace Raltero.Slots.Keypad.Toasters {

    public interface IWaysToasterExecutor {

        void ShowScatterBucksPay(long win, float colorOffset = 0f);

        void ShowBonusRoundEnded();

        void ClearWaysToaster();
    }
}
