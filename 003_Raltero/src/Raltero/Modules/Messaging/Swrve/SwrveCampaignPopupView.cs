/*
 * Shows a Swrve message format as a promo popup screen. SetParams hands the format to the
 * configurator together with a resource container owned by this view, and starts the IappPopup
 * flow. Any button click dismisses the SDK's current message and closes the popup. OnDestroy
 * cleans the buttons, unsubscribes, ends the flow and frees the loaded resources.
 */
using Frame.Logger;
using Frame.ScreenManagement;
using Raltero.Services.DeepLinks;
using SwrveUnity;
using SwrveUnity.Messaging;
using UnityEngine;

namespace Raltero.Modules.Messaging.Swrve
{
    public class SwrveCampaignPopupView : PopupScreenView
    {
        [SerializeField]
        private SwrvePopupConfigurator _configurator;
        private readonly SwrvePopupResourceContainer _resourceContainer = new SwrvePopupResourceContainer();

        public override void SetParams(object paramsObject)
        {
            _configurator.ButtonClickedEvent += CloseCampaignPopup;
            // A params object that is not a SwrveMessageFormat is passed on as null. No completion
            // callback is given for this source.
            _configurator.SetMessage(paramsObject as SwrveMessageFormat, _resourceContainer, DeepLinkSource.PromoPopup, null);
            RalteroLog.BeginUserFlow(MessagingCrashAnalyticsFlow.IappPopup);
        }

        private void CloseCampaignPopup()
        {
            SwrveComponent.Instance.SDK.config.TriggeredMessageListener.DismissCurrentMessage();
            StartClosePopup();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _configurator.CleanButtons();
            _configurator.ButtonClickedEvent -= CloseCampaignPopup;
            RalteroLog.EndUserFlow(MessagingCrashAnalyticsFlow.IappPopup);
            _resourceContainer.FreeResources();
        }
    }
}
