/*
 * Forwards the IronSource SDK's static rewarded-video events to the injected rewarded-video
 * service. Start attaches seven handlers. Five go straight to service methods. Two go through
 * local wrappers that turn SDK objects into AdsNativeError and AdsNativePlacement, so the service
 * never touches SDK types. Start then fires AdsEnabledSignal. OnDestroy detaches the same seven
 * handlers, and OnApplicationPause passes pause state on to the wrapper. Injection must finish
 * before Start runs, because Start dereferences the injected fields.
 */
using Raltero.Common.Logger;
using Raltero.Modules.Ads.Constants;
using UnityEngine;
using Zenject;
using Raltero.Modules.Analytics;


namespace Raltero.Modules.Ads
{
    public class AdsIronSourceNativeHooks : MonoBehaviour
    {
        [Inject]
        private IAdsIronSourceWrapper _ironSourceWrapper;

        [Inject]
        private IAdsRewardedVideoService adsRewardedVideoService;

        [Inject]
        private SignalBus _signalBus;

        private void Start()
        {
            RalteroLog.LeaveBreadcrumbTrail("", "C:\\jenkins\\workspace\\WelveTro_release_3.1.0\\WelveTro3_0\\Assets\\Modules\\Ads\\Scripts\\App\\AdsIronSourceNativeHooks.cs", "Start");
            RalteroLog.AdsLog("AdsIronSourceNativeHooks::Start() Hook into IronSourceEvents");
            
            // Handlers are subscribed here and removed in OnDestroy, so a recreated instance of
            // this component does not deliver SDK events twice.
            IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += adsRewardedVideoService.RewardedVideoAvailabilityChangedEvent;
            IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
            IronSourceEvents.onRewardedVideoAdOpenedEvent += adsRewardedVideoService.RewardedVideoAdOpenedEvent;
            IronSourceEvents.onRewardedVideoAdStartedEvent += adsRewardedVideoService.RewardedVideoAdStartedEvent;
            IronSourceEvents.onRewardedVideoAdEndedEvent += adsRewardedVideoService.RewardedVideoAdEndedEvent;
            IronSourceEvents.onRewardedVideoAdClosedEvent += adsRewardedVideoService.RewardedVideoAdClosedEvent;
            IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;

            // This signal fires only after every handler above is attached, so anything reacting
            // to it already has SDK events routed to the service.
            _signalBus.Fire(new AdsEnabledSignal());
        }
        
        private void RewardedVideoAdRewardedEvent(IronSourcePlacement ironSourcePlacement)
        {
            // Copies the placement name, reward name and amount out of the SDK object. The service
            // treats a null placement, or one with an empty name, as a failed reward.
            var placement = new AdsNativePlacement(ironSourcePlacement.getPlacementName(), ironSourcePlacement.getRewardName(), ironSourcePlacement.getRewardAmount());
            adsRewardedVideoService.RewardedVideoAdRewardedEvent(placement);
        }

        private void RewardedVideoAdShowFailedEvent(IronSourceError ironSourceError)
        {
            // The code and description are kept, but the service passes on only the description,
            // to analytics and to the failure callback.
            var error = new AdsNativeError(ironSourceError.getCode(), ironSourceError.getDescription());
            adsRewardedVideoService.RewardedVideoAdShowFailedEvent(error);
        }

        private void OnDestroy()
        {
            // Each removal mirrors a subscription in Start. Method-group delegates for the same
            // instance and method compare equal, so these detach exactly what Start attached.
            IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= adsRewardedVideoService.RewardedVideoAvailabilityChangedEvent;
            IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;
            IronSourceEvents.onRewardedVideoAdOpenedEvent -= adsRewardedVideoService.RewardedVideoAdOpenedEvent;
            IronSourceEvents.onRewardedVideoAdStartedEvent -= adsRewardedVideoService.RewardedVideoAdStartedEvent;
            IronSourceEvents.onRewardedVideoAdEndedEvent -= adsRewardedVideoService.RewardedVideoAdEndedEvent;
            IronSourceEvents.onRewardedVideoAdClosedEvent -= adsRewardedVideoService.RewardedVideoAdClosedEvent;
            IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        }
        #region onResume/onPause Handlers
        /// <summary>
        /// Unity calls this with true when the app goes to the background and false when it
        /// returns; the value is passed unchanged to the wrapper.
        /// </summary>
        private void OnApplicationPause(bool isPaused)
        {
            RalteroLog.AdsLog($"AdsAppPause::OnApplicationPaused is {isPaused}");
            _ironSourceWrapper.OnApplicationPause(isPaused);
        }
        #endregion
    }
}
