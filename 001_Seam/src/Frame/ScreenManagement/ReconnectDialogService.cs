/*
 * Shows the reconnect prompt as a yes/no dialog with a fixed title, message and button labels.
 * Retry runs reconnectCallback, and Cancel runs cancelCallback, which may be null.
 */
using System;

namespace Frame.ScreenManagement
{
    public class ReconnectDialogService : IReconnectDialogService
    {
        private readonly IPopupService _popupService;

        public ReconnectDialogService(IPopupService popupService)
        {
            _popupService = popupService;
        }

        public void ShowReconnectDialog(Action reconnectCallback, Action cancelCallback = null, string seamResponse = "", string message = "")
        {
            _popupService.ShowYesNoDialog(title:"Connection error", message:"We're having some trouble connecting to our servers. Would you like to retry?", yesButtonText: "Retry", noButtonText: "Cancel", yesCallback: reconnectCallback, noCallback: cancelCallback);
            
        }
    }
}
