/*
 * Passes ad calls straight to the IronSource agent: starting it up, pause notification, showing a
 * rewarded video by placement name and checking availability.
 */
using Raltero.Common.Logger;

namespace Raltero.Modules.Ads
{
    public class AdsIronSourceNativeWrapper : IAdsIronSourceWrapper
    {
        private IAdsRewardedVideoService _adsRewardedVideoService;

        public AdsIronSourceNativeWrapper(IAdsRewardedVideoService adsRewardedVideoService)
        {
            _adsRewardedVideoService = adsRewardedVideoService;
        }

        /// <summary>
        /// The advertiser id is read and set as the user id, and network-state tracking is switched
        /// on. Both happen before init is called with the app key.
        /// </summary>
        public void InitIronSource(string _appKey)
        {
            string advertisingID = IronSource.Agent.getAdvertiserId();
            IronSource.Agent.setUserId(advertisingID);

            IronSource.Agent.shouldTrackNetworkState(true);
            IronSource.Agent.init(_appKey);

            RalteroLog.AdsLog("AdsIronSourceNativeWrapper > IronSource.Agent.init appKey = " + _appKey + ", adId = " + advertisingID);
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// Hands the application's pause state to the agent unchanged.
        /// </summary>
        public void OnApplicationPause(bool isPaused)
        {
            IronSource.Agent.onApplicationPause(isPaused);
        }

        public void ShowRewardedVideo(string placementName)
        {
            IronSource.Agent.showRewardedVideo(placementName);
        }

        /// <summary>
        /// Returns the agent's current answer each time it is called; nothing is cached here.
        /// </summary>
        public bool IsRewardedVideoAvailable()
        {
            return IronSource.Agent.isRewardedVideoAvailable();
        }
    }
}
