/*
 * Shows a Swrve-triggered message in the game's own modal popup. It takes the landscape format and
 * opens the popup named by the messaging service with that format. It then tells the in-app
 * listener and the SDK that the message was shown. The format is kept for DismissCurrentMessage,
 * which therefore needs a prior OnMessageTriggered.
 */
using UnityEngine;
using Zenject;
using SwrveUnity;
using SwrveUnity.Messaging;
using Frame.ScreenManagement;
using Frame.AssetLoading;
using Frame.Logger;
using Raltero.Modules.Analytics;
using Raltero.Services.DeepLinks;
using Raltero.Modules.Messaging.Swrve;

namespace Raltero.Modules.Messaging.Swrve{
	public class SwrveTriggeredMessageListener : ISwrveTriggeredMessageListener
    {

        private IPopupService _popupService;
        private SwrveMessagingService _messagingService;
        private SwrveMessageFormat _currentFormat = null;

        [Inject]
        private void Init(IPopupService popupService, IAssetLoadingService assetLoadingService, SwrveMessagingService messagingService)
        {
            _popupService = popupService;
            _messagingService = messagingService;
        }

        public void OnMessageTriggered(SwrveMessage message)
        {
            _currentFormat = message.GetFormat(SwrveOrientation.Landscape);
            _popupService.ShowModalScreen(_messagingService.SwrvePopupName, false, _currentFormat, null, false, true);

            SwrveComponent.Instance.SDK.config.InAppMessageListener.OnShow(_currentFormat);
            SwrveComponent.Instance.SDK.MessageWasShownToUser(_currentFormat);
        }

        public void DismissCurrentMessage()
        {
            // Dismisses the format stored by the last OnMessageTriggered, after the listener is
            // told.
            SwrveComponent.Instance.SDK.config.InAppMessageListener.OnDismiss(_currentFormat);
            _currentFormat.Dismiss();
        }
    }
}
