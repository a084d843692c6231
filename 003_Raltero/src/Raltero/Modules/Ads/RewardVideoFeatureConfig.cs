using System;
using UnityEngine;

namespace Raltero.Modules.Ads
{
    /// <summary>
    ///   Holds the configuration needed to config Reward Video.
    /// </summary>
    [Serializable]
    public class RewardVideoFeatureConfig
    {
        /// <summary>
        ///   The Reward Video App ID to be used on Android.
        /// </summary>
        public string appIdAndroid;

        /// <summary>
        ///   The Reward Video App ID to be used on iOS.
        /// </summary>
        public string appIdIOS;

        /// <summary>
        ///   The Reward Video App ID to be used on Web.
        /// </summary>
        public string appIdWeb;

        /// <summary>
        ///   Controls whether the Reward Video feature is "on" for a particular environment.
        /// </summary>
        public bool enabled { get; set; }

        /// <summary>
        ///   Gets the Reward Video App ID to be used for the current platform.
        /// </summary>
        /// <returns>The Reward Video App ID.</returns>
        public string GetAppId()
        {
#if UNITY_IOS
            return appIdIOS;
#elif UNITY_WEBGL
            return appIdWeb;
#else
            return appIdAndroid;
#endif
        }
    }
}
