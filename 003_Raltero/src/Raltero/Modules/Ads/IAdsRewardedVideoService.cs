/*
 * Started with an IAdsIronSourceWrapper, it checks availability per placement name, shows ads,
 * handles reward IDs per Placement, and raises an event when availability changes. The methods
 * ending in Event receive the ad callbacks.
 */
using System;

namespace Raltero.Modules.Ads
{
    public interface IAdsRewardedVideoService
    {
        event Action<bool, Placement>       OnPlacementAvailabilityChangedEvent;

        void Start(IAdsIronSourceWrapper adsIronSourceWrapper);

        bool IsAdAvailableForPlacementName(string placementName);

        bool RewardedVideoAvailabilityManualCheck();

        /// <summary>
        /// Each of three outcomes has its own callback: success and failure get a string, and
        /// closing without a reward gets none.
        /// </summary>
        void ShowRewardVideoAd(string placementName, string uiElement, Action<string> successCallback, Action<string> failCallback, Action noRewardAfterClose);

        void RequestRewardId(Placement placement, Action OnCompleted);

        void CheckRewardIdForPlacement(Placement placement);

        void RewardedVideoAvailabilityChangedEvent(bool available);
        void RewardedVideoAdShowFailedEvent(AdsNativeError error);
        void RewardedVideoAdOpenedEvent();
        void RewardedVideoAdStartedEvent();
        void RewardedVideoAdEndedEvent();
        void RewardedVideoAdClosedEvent();
        void RewardedVideoAdRewardedEvent(AdsNativePlacement placement);
    }
}
