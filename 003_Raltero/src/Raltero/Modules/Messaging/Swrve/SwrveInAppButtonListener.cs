/*
 * Handles custom-action buttons from Swrve in-app messages. The action string is parsed as a JSON
 * map of strings and handed to the deep-link service. When the link completes, the caller's
 * callback runs and InAppNotificationClosed is raised with true and the button's campaign.
 */
using System;
using System.Collections.Generic;
using Raltero.Modules.Analytics;
using Frame.Logger;
using Raltero.Services.DeepLinks;
using Seam.SDK.Utils.Json;
using UnityEngine;
using Zenject;
using SwrveUnity;
using SwrveUnity.Messaging;

namespace Raltero.Modules.Messaging.Swrve
{
    public class SwrveInAppButtonListener : ISwrveCustomButtonListener
    {
        private IDeepLinkService _deepLinkService;
        public event Action<bool, SwrveBaseCampaign> InAppNotificationClosed;
        public event Action ButtonPressed;
        
        [Inject]
        private void Init(IDeepLinkService deepLinkService)
        {
            _deepLinkService = deepLinkService;
        }
        
        public void OnAction(string customAction)
        {
            // This overload has no button, so the campaign passed on completion is null and the
            // campaign id sent is 0.
            OnAction(customAction, null, DeepLinkSource.PromoPopup, null);
        }

        public void OnAction(string customAction, SwrveButton button, DeepLinkSource source = DeepLinkSource.PromoPopup, Action onDeepLinkCompletedCallback = null)
        {
            var deepLinkDictionary = Seam.SDK.Utils.Json.JsonHelpers.AutoDeserialize<Dictionary<string, string>>(customAction);

            // ButtonPressed fires before the deep link starts, not when it completes.
            ButtonPressed?.Invoke();
            _deepLinkService.ExecuteDeepLink(deepLinkDictionary, () =>
            {
                onDeepLinkCompletedCallback?.Invoke();
                DeepLinkCompleted(button?.Message.Campaign);
            }, source, button?.Name, button != null ? button.Message.Campaign.Id : 0);
        }

        private void DeepLinkCompleted(SwrveBaseCampaign campaign)
        {
            InAppNotificationClosed?.Invoke(true, campaign);
        }
    }
}
