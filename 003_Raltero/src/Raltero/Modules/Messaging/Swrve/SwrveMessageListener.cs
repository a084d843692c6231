/*
 * Connects Swrve message display callbacks to the app. Showing a format raises
 * InAppNotificationOpened and shows the screen spinner. Dismissing one hides the spinner and
 * raises InAppNotificationClosed with false and the message's campaign.
 */
using System;
using Frame.ScreenManagement;
using Frame;
using SwrveUnity.Messaging;
using Zenject;

namespace Raltero.Modules.Messaging.Swrve
{
    internal class SwrveMessageListener : ISwrveMessageListener
    {
        private IScreenManager _screenManager;
        
        public event Action<bool, SwrveBaseCampaign> InAppNotificationClosed;
        public event Action<SwrveMessageFormat> InAppNotificationOpened;

        [Inject]
        private void Init(IScreenManager screenManager)
        {
            _screenManager = screenManager;
        }
        
        public void OnShow(SwrveMessageFormat format)
        {
            InAppNotificationOpened?.Invoke(format);
            _screenManager.ShowSpinner();
        }

        public void OnShowing(SwrveMessageFormat format)
        {
        }

        public void OnDismiss(SwrveMessageFormat format)
        {
            _screenManager.HideSpinner();
            // Passing false separates a plain dismissal from the button listener's close, which
            // passes true after a deep link completes.
            InAppNotificationClosed?.Invoke(false, format.Message.Campaign);
        }
    }
}
