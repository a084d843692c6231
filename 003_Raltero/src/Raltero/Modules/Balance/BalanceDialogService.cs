/*
 * Shows the reconnect dialog for balance failures as a three-button popup labelled Ok, Retry and
 * Need help?. The callbacks are passed in that label order: cancel, reconnect, then a handler that
 * opens the feedback page and then runs cancel.
 */
using Frame.ScreenManagement;
using Raltero.Modules.Settings;

namespace Raltero.Modules.Balance
{
    public class BalanceDialogService : IReconnectDialogService
    {
        private readonly string _failTitle;
        private readonly string _failMessage;
        private readonly IPopupService _popupService;
        private readonly IWufooHelper _wufooHelper;

        public BalanceDialogService(string failTitle, string failMessage, IPopupService popupService, IWufooHelper wufooHelper)
        {
            _failTitle = failTitle;
            _failMessage = failMessage;
            _popupService = popupService;
            _wufooHelper = wufooHelper;
        }

        public void ShowReconnectDialog(System.Action reconnectCallback, System.Action cancelCallback = null, string seamResponse = "", string message = "")
        {
            // An "s" is appended before the message fills placeholder {0} of _failMessage, so the
            // default empty message becomes just "s". string.Format throws FormatException if the
            // format string has a placeholder index beyond 0.
            message += "s";
            _popupService.ShowThreeOptionsDialog(_failTitle, string.Format(_failMessage, message), "Ok", "Retry", "Need help?", cancelCallback, reconnectCallback, () =>
            {
                _wufooHelper.OpenFeedbackUrl();
                // cancelCallback defaults to null, so the help button may only open the page.
                cancelCallback?.Invoke();
            });
        }
    }
}
