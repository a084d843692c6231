/*
 * Relays rewarded-video event strings to the IronSourceEvents component in the scene. Initialize
 * finds that component once and caches it. Each handler then passes its argument unchanged to the
 * matching callback on it, so Initialize has to run before any handler is called.
 */
using System;
using UnityEngine;
using Raltero.Common.Logger;

namespace Raltero.Modules.Ads
{
    public class AdsIronSourceWebEventsDispatcher : IAdsIronSourceWebEventsDispatcher
    {
        private IronSourceEvents _ironSourceEvents;
        public void Initialize()
        {
            // When no such object is found, the problem is only logged as a handled exception and
            // the field is left null. The handlers below use the field without checking it.
            _ironSourceEvents = UnityEngine.Object.FindObjectOfType<IronSourceEvents>();
            if (_ironSourceEvents == null)
            {
                RalteroLog.LogHandledException(new Exception("IronSourceEvents, IronSourceEvents Object is not ready. "));
            }
        }

        /// <summary>
        /// Availability arrives as a string and is forwarded as is, without being parsed here.
        /// </summary>
        public void OnRewardedVideoAvailabilityChanged(string stringAvailable)
        {
            _ironSourceEvents.onRewardedVideoAvailabilityChanged(stringAvailable);
        }

        public void OnRewardedVideoAdShowFailed(string description)
        {
            _ironSourceEvents.onRewardedVideoAdShowFailed(description);
        }

        public void OnRewardedVideoAdOpened(string empty)
        {
            _ironSourceEvents.onRewardedVideoAdOpened(empty);
        }

        public void OnRewardedVideoAdStarted(string empty)
        {
            _ironSourceEvents.onRewardedVideoAdStarted(empty);
        }

        public void OnRewardedVideoAdEnded(string empty)
        {
            _ironSourceEvents.onRewardedVideoAdEnded(empty);
        }

        public void OnRewardedVideoAdClosed(string empty)
        {
            _ironSourceEvents.onRewardedVideoAdClosed(empty);
        }

        public void OnRewardedVideoAdRewarded(string description)
        {
            _ironSourceEvents.onRewardedVideoAdRewarded(description);
        }
    }
}
