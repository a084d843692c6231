/*
 * Fetches feature-config values from the Seam feature-config client and merges them into the
 * shared FeatureConfigModel. Common configs are requested with a device context built from the
 * device-info service, and user configs with a session token and the user key list. Each fetched
 * response runs through the same chain: ValidateConfigResult rejects a null result,
 * ProcessConfigResultAndModel hands it to SEAMTools.ProcessResult with success and failure paths,
 * and OnSEAMResultSuccess flattens the user config model into a dictionary. That dictionary
 * replaces RawUserFeatureValues and is merged into the model. Results obtained elsewhere can be
 * fed in through SetCommonConfigValues and SetUserConfigValues, which skip the null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seam.SDK.Core;
using Seam.SDK.featureconfig;
using Seam.SDK.featureconfig.Model;
using Seam.SDK.featureconfig.Result;
using Seam.SDK.Utils.Json;
using Frame.Device;
using Frame.Logger;
using Frame.Networking;
using Newtonsoft.Json;
using UnityEngine;

namespace Frame.FeatureConfig
{
    public class FeatureConfigFetchService : IFeatureConfigFetchService
    {
        /// <summary>
        /// Raised after a successful FetchCommonFeatureConfigValuesAsync, following the caller's
        /// callback; neither SetCommonConfigValues nor the user fetch raises it.
        /// </summary>
        public event Action CommonFeatureConfigsReady;

        private SeamFeatureconfig _seamFeatureConfigProxy;
        private IFeatureConfigModel _featureConfig;
        private IDeviceInfoService _deviceInfoService;
        private List<string> _userFeatureConfigs;
        private List<string> _commonFeatureConfigs;

        public FeatureConfigFetchService(Seam.SDK.SeamEnvironment environment, SeamOptions options, IFeatureConfigModel currentFeatureConfig, IDeviceInfoService deviceInfoService, string[] commonFeatureConfigs, string[] userFeatureConfigs)
        {
            // The model is required because every successful response is merged into it; the
            // environment and device service are not checked here.
            if (currentFeatureConfig == null)
            {
                throw new ArgumentNullException("currentFeatureConfig");
            }

            _seamFeatureConfigProxy = SeamFeatureconfigClient.Builder().Build(environment.region, environment.stage, environment.endPoint,
                environment.appId, environment.appSecret, environment.userSecret, options);

            _featureConfig = currentFeatureConfig;
            _deviceInfoService = deviceInfoService;

            // The arrays are copied into new lists, so later changes to the passed arrays are not
            // seen; a null array makes the List constructor throw.
            _commonFeatureConfigs = new List<string>(commonFeatureConfigs);
            _userFeatureConfigs = new List<string>(userFeatureConfigs);
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made through it alter the keys sent by the
        /// next common fetch.
        /// </summary>
        public List<string> CommonFeatureKeys => _commonFeatureConfigs;

        public List<string> UserFeatureKeys => _userFeatureConfigs;

        /// <summary>
        /// Replaced with a fresh dictionary on every successful response, common or user, so it
        /// holds only the latest response's values.
        /// </summary>
        public Dictionary<string, object> RawUserFeatureValues { get; private set; }

        public void FetchCommonFeatureConfigValuesAsync(Action callback, Action<string> errorCallback)
        {
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: typeof(FeatureConfigFetchService).Name, methodname: "FetchCommonFeatureConfigValuesAsync");

            // The device info is serialized with camel-case property names and parsed back into a
            // dictionary, so the request context carries plain JSON-shaped data; for example, a
            // property OsVersion is sent as osVersion.
            var featureConfigContextConfigModel = new FeatureContextConfigModel
            {
                keys = _commonFeatureConfigs,
                context = new Dictionary<string, object>
                {
                    {"device", JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(_deviceInfoService.GetDeviceInfo(), Formatting.None, new JsonSerializerSettings { ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver() }))},
                }
            };

            // Appending to the local delegate makes the event fire after the caller's callback, on
            // success only, because the error path never invokes callback. If callback is null,
            // the combined delegate is just this handler.
            callback += () =>
            {
                CommonFeatureConfigsReady?.Invoke();
            };

            _seamFeatureConfigProxy.getContextConfiguration(featureConfigContextConfigModel, (configResult) =>
            {
                ValidateConfigResult(configResult,
                    nameof(FetchCommonFeatureConfigValuesAsync),
                    () => ProcessConfigResultAndModel(configResult, configResult.UserConfigModel, nameof(FetchCommonFeatureConfigValuesAsync), callback, errorCallback),
                    errorCallback);
            });
        }

        public void SetCommonConfigValues(GetContextConfigurationResult seamResult, Action callback, Action<string> errorCallback)
        {
            SEAMTools.ProcessResult(seamResult,
                () =>
                {
                    ProcessConfigResultAndModel(seamResult, seamResult.UserConfigModel,
                        nameof(SetCommonConfigValues),
                        callback, errorCallback);
                },
                () =>
                {
                    RalteroLog.LogError("SeamFeatureConfigService::{0} - Error validating feature config result value.", nameof(SetCommonConfigValues));
                    RalteroLog.LogHandledException(new FeatureConfigNoConfigException());
                    errorCallback?.Invoke(seamResult.SeamResponse.Json);
                },
                true);
        }

        public void SetUserConfigValues(GetConfigurationResult seamResult, Action callback, Action<string> errorCallback)
        {
            SEAMTools.ProcessResult(seamResult,
                () =>
                {
                    ProcessConfigResultAndModel(seamResult, seamResult.UserConfigModel,
                        nameof(FetchUserConfigValuesForCurrentUserAsync),
                        callback, errorCallback);
                },
                () =>
                {
                    RalteroLog.LogError("SeamFeatureConfigService::{0} - Error validating feature config result value.", nameof(SetCommonConfigValues));
                    RalteroLog.LogHandledException(new FeatureConfigNoConfigException());
                    errorCallback?.Invoke(seamResult.SeamResponse.Json);
                },
                true);
        }

        public void FetchUserConfigValuesForCurrentUserAsync(string sessionToken, Action callback, Action<string> errorCallback)
        {
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: typeof(FeatureConfigFetchService).Name, methodname: "FetchUserConfigValuesForCurrentUserAsync");

            // The request takes string values, so the key list is sent as one serialized JSON
            // string under keys.
            var featureConfigUserModel = new Dictionary<string, string>
            {
                { "keys", JsonHelpers.Serialize(_userFeatureConfigs) }
            };

            _seamFeatureConfigProxy.getConfiguration(sessionToken, featureConfigUserModel, (configResult) =>
            {
                ValidateConfigResult(configResult,
                    nameof(FetchCommonFeatureConfigValuesAsync),
                    () => ProcessConfigResultAndModel(configResult, configResult.UserConfigModel, nameof(FetchUserConfigValuesForCurrentUserAsync), callback, errorCallback),
                    errorCallback);
            });
        }

        private void ValidateConfigResult(SeamBaseResult configResult, string methodName, Action callback, Action<string> errorCallback)
        {
            // A null result has no response JSON, so the error callback gets an empty string
            // instead, and the success chain is never entered.
            if (configResult == null)
            {
                RalteroLog.LogError("SeamFeatureConfigService::{0} - Feature config result value is null. Check stack trace.", methodName);
                RalteroLog.LogHandledException(new FeatureConfigNoConfigException());
                errorCallback?.Invoke("");
                return;
            }
            callback?.Invoke();
        }

        private void ProcessConfigResultAndModel(SeamBaseResult configResult, UserConfigModel userConfigModel, string methodName, Action callback, Action<string> errorCallback)
        {
            SEAMTools.ProcessResult(
                configResult,
                () => OnSEAMResultSuccess(configResult, userConfigModel, methodName, callback, errorCallback),
                () =>
                {
                    // The failure path logs the raw response JSON and forwards it to
                    // errorCallback; the model is left unchanged.
                    RalteroLog.LogError("SeamFeatureConfigService::{0} - Fetch request failed. Check response - {1}", methodName, configResult.SeamResponse.Json);
                    RalteroLog.LogHandledException(new FeatureConfigFetchException(configResult.SeamResponse.Json));
                    errorCallback?.Invoke(configResult.SeamResponse.Json);
                }, true);
        }

        private void OnSEAMResultSuccess(SeamBaseResult configResult, UserConfigModel userConfigModel, string methodName, Action callback, Action<string> errorCallback)
        {
            // A success without a user config model is still reported as an error, with the
            // response JSON, and callback is not called.
            if (userConfigModel == null)
            {
                RalteroLog.LogError($"SeamFeatureConfigService::{methodName} - Fetch succeeded, but user config model was null response - {configResult.SeamResponse.Json}");
                RalteroLog.LogHandledException(new FeatureConfigNoUserModelException(configResult.SeamResponse.Json));
                errorCallback?.Invoke(configResult.SeamResponse.Json);
            }
            else
            {
                RalteroLog.LogDebug("SeamFeatureConfigService::{0} - Successfully retrieved feature configs", methodName);
                // The model is updated before callback runs, so callers and
                // CommonFeatureConfigsReady handlers can read the new values.
                PopulateFeatureConfigFromSeamConfig(userConfigModel, methodName);
                callback?.Invoke();
            }
        }

        private void PopulateFeatureConfigFromSeamConfig(UserConfigModel userConfModel, string methodName)
        {
            Dictionary<string, object> featureConfigs = new Dictionary<string, object>();
            RawUserFeatureValues = featureConfigs;

            // Each entry contributes only the first key-value pair of its value. When two entries
            // share that inner key, the first is kept and a warning is logged with the entry's own
            // key; for example, entries yielding (a,1) and then (a,2) leave a mapped to 1.
            userConfModel.ForEach(e =>
            {
                var key = e.value.First();
                if (featureConfigs.ContainsKey(key.Key))
                {
                    Debug.LogWarningFormat("SeamFeatureConfigService::{0} - Multiple configs with same key found Key - {1}", methodName, e.key);
                }
                else
                {
                    featureConfigs.Add(key.Key, key.Value);
                }
            });

            // Merged into the shared model, where existing keys are overwritten and new ones are
            // added.
            var model = _featureConfig as FeatureConfigModel;
            model.Update(featureConfigs);
        }
    }
}
