/*
 * Fetches common and per-user feature config with success and string-error callbacks, and exposes
 * the raw user values and key lists. The Set methods accept SDK results directly.
 */
using System.Collections.Generic;
using System;
using Seam.SDK.featureconfig.Result;

namespace Frame.FeatureConfig
{
    public interface IFeatureConfigFetchService
    {
        void FetchCommonFeatureConfigValuesAsync(Action callback, Action<String> errorCallback);
        /// <summary>
        /// The user fetch needs the session token passed in explicitly.
        /// </summary>
        void FetchUserConfigValuesForCurrentUserAsync(string sessionToken, Action callback, Action<String> errorCallback);

        Dictionary<String, object> RawUserFeatureValues { get; }
        event Action CommonFeatureConfigsReady;
        List<String> CommonFeatureKeys { get; }
        List<String> UserFeatureKeys { get; }

        void SetCommonConfigValues(GetContextConfigurationResult result, Action callback, Action<String> errorCallback);
        void SetUserConfigValues(GetConfigurationResult seamResult, Action callback, Action<String> errorCallback);
    }
}
