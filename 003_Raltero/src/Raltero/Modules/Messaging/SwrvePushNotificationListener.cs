/*
 * Receives Swrve push notification callbacks and turns an opened notification into a deep link.
 * The payload's "_sd" entry is parsed as JSON, its Type and Value strings are copied into a new
 * map, and a push-opened signal is fired. Whether the link runs at once or is stored for later
 * depends on appAlreadyOpened. That flag becomes true once the app loses focus and goes back to
 * false when the refresh service triggers a restart.
 */
using Frame.Logger;
using Raltero.Modules.Analytics;
using Raltero.Modules.RefreshAppService;
using Raltero.Services.DeepLinks;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using SwrveUnity;
using SwrveUnityMiniJSON;

namespace Raltero.Modules.Messaging
{
    public class SwrvePushNotificationListener : ISwrvePushNotificationListener
    {
        private IDeepLinkService _deepLinkService;
        private IRefreshAppService _refreshAppService;
        
        private SignalBus _bus;
        /// <summary>
        /// Stays false until the app first loses focus after construction or a restart; it decides
        /// between running and storing a deep link.
        /// </summary>
        private bool appAlreadyOpened;
        
        [Inject]
        private void Init(IDeepLinkService deepLinkService, IRefreshAppService refreshAppService, SignalBus bus)
        {
            _deepLinkService = deepLinkService;
            _refreshAppService = refreshAppService;
            _bus = bus;
            
            appAlreadyOpened = false;
            _refreshAppService.RestartAppTriggeredEvent += OnRestart;
        }
        
        public SwrvePushNotificationListener()
        {
            // Subscribed in the constructor, which runs before injection, so focus changes are
            // tracked from creation on.
            Application.focusChanged += OnApplicationFocusChanged;
        }

        private void OnApplicationFocusChanged(bool focused)
        {
            if (!focused)
            {
                appAlreadyOpened = true;
            }
        }

        ~SwrvePushNotificationListener()
        {
            _refreshAppService.RestartAppTriggeredEvent -= OnRestart;
        }

        private void OnRestart()
        {
            appAlreadyOpened = false;
        }

        public void OnNotificationReceived(Dictionary<string, object> notificationJson)
        {
            RalteroLog.LogDebug("Swrve: Received a push notification.");
        }

        public void OnOpenedFromPushNotification(Dictionary<string, object> notificationJson)
        {
            RalteroLog.LogDebug("Swrve: Opened a push notification.");
            ProcessPayload(notificationJson);
        }
        
        private void ProcessPayload(Dictionary<string, object> payloadData)
        {
            // A payload without this key, or one whose value is not a JSON object string, is
            // ignored and fires no signal.
            if (!payloadData.ContainsKey("_sd"))
            {
                return;
            }

            if (Json.Deserialize(payloadData["_sd"] as string) is Dictionary<string, object> customData)
            {
                ProcessCustomData(customData);
            }
        }

        private void ProcessCustomData(Dictionary<string, object> customData)
        {
            _bus.Fire(new SwrvePushOpenedSignal());
            RalteroLog.LeaveBreadcrumbTrail("PushNotification: Execute deep link");
            var deepLinkDictionary = new Dictionary<string, string>();
            // Missing keys are left out of the map, while a present value that is not a string is
            // added as null.
            if (customData.ContainsKey("Type"))
                deepLinkDictionary.Add("Type", customData["Type"] as string);
            if (customData.ContainsKey("Value"))
                deepLinkDictionary.Add("Value", customData["Value"] as string);
            // If the app has not yet lost focus since start or restart, the link is stored for
            // later instead of being run now.
            if (appAlreadyOpened)
                _deepLinkService.ExecuteDeepLink(deepLinkDictionary, null, DeepLinkSource.PushNotification);
            else
                _deepLinkService.StoreDeepLink(deepLinkDictionary, DeepLinkSource.PushNotification);
        }
    }
}
