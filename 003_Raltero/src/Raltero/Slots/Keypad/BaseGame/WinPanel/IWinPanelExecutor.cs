/*
 * Shows and hides the win panel and its good luck and win label messages. Four parameterless
 * delegates share their names with the message methods.
 */
namespace Raltero.Slots.Keypad.BaseGame.WinPanel {

    /// <summary>
    /// A method group such as an executor's ShowGoodLuckMessage converts to this delegate, since
    /// both take no arguments and return void.
    /// </summary>
    public delegate void ShowGoodLuckMessage();
    public delegate void HideGoodLuckMessage();
    public delegate void ShowWinLabelMessage();
    public delegate void HideWinLabelMessage();
    

    public interface IWinPanelExecutor {
        void Show();

        void Hide();

        void ShowGoodLuckMessage();

        void HideGoodLuckMessage();

        void ShowWinLabelMessage();

        void HideWinLabelMessage();
    }
}
