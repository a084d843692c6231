using System;

namespace Frame.ScreenManagement
{
    public interface IReconnectDialogService
    {
        /// <summary>
        /// Shows a retry prompt; only the two callbacks are used.
        /// </summary>
        void ShowReconnectDialog(Action reconnectCallback, Action cancelCallback = null, string seamResponse = "", string message = "");
    }
}
