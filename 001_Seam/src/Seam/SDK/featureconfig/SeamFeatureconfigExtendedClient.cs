using System;
using System.Collections.Generic;
using Seam.SDK.featureconfig.Model;
using Seam.SDK.featureconfig.Result;
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;
using UnityEngine;
using log4net;
using System.Linq;
using SeamClient = Seam.SDK.Core.SeamClient;

namespace Seam.SDK.featureconfig
{
    /// <summary>
    /// Wraps the generated client so that requested keys the server omits are filled from built-in
    /// defaults.
    /// </summary>
    public class SeamFeatureconfigExtendedClient : SeamFeatureconfigClient, SeamFeatureconfig {
        /// <summary>
        /// A wrapped callback gets this body with status 200 only when the base call set no
        /// response; a real response is kept.
        /// </summary>
        private string SEAM_RESPONSE = "{\"code\":800000,\"message\":\"Merge defaults values\"}";
        private string DEFAULT_VALUES = "[{\"_id\":\"5bd2cb01237f6800010f4190\",\"key\":\"s3BucketUrl\",\"description\":\"s3 Bucket url to download AssetBundles from.\",\"value\":{\"s3BucketUrl\":\"http://assets.gameservice.example/\"},\"created\":\"2019-02-04T16:06:44.525Z\",\"updated\":\"2019-02-04T16:06:44.525Z\",\"clientRequired\":true},{\"_id\":\"5bf575d3ce5db41b98a4ebfd\",\"key\":\"mobile.casino.minVersion\",\"description\":\"The minimal version of the app to work\",\"value\":{\"mobile.casino.minVersion\":\"0.0.0\"},\"created\":\"2019-02-04T16:07:12.872Z\",\"updated\":\"2019-02-04T16:07:12.872Z\",\"clientRequired\":true},{\"_id\":\"5c50364fce5db4024d5747c5\",\"key\":\"mobile.casino.features.messaging.enabled\",\"description\":\"Enables or disables the inapp messaging / push notifications service\",\"value\":{\"mobile.casino.features.messaging.enabled\":\"true\"},\"created\":\"2019-01-30T10:32:58.026Z\",\"updated\":\"2019-01-30T10:32:58.026Z\",\"clientRequired\":true},{\"_id\":\"5c58664cce5db4024d58fa5a\",\"key\":\"assetsQuality\",\"description\":\"low/mid/high\",\"value\":{\"assetsQuality\":\"mid\"},\"created\":\"2019-02-04T16:20:28.686Z\",\"updated\":\"2019-02-04T16:20:28.686Z\",\"clientRequired\":true}]";

        /// <summary>
        /// Parsed once per instance in the constructor; merge adds its entries by reference into
        /// result lists.
        /// </summary>
        private UserConfigModel DEFAULT_USER_CONFIG_MODEL;

        public SeamFeatureconfigExtendedClient(SeamClient seamClient) : base(seamClient) {
            this.DEFAULT_USER_CONFIG_MODEL = JsonHelpers.AutoDeserialize<UserConfigModel>(DEFAULT_VALUES);
        }

        public static SeamFeatureconfigExtendedClientBuilder Builder() {
            return new SeamFeatureconfigExtendedClientBuilder();
        }

        #region getConfiguration
        /**
         * 
         * 
         * @return UserConfigModel
         */
        public new virtual void getConfiguration(string sessionToken, Dictionary<string, string> queryParams, Action<GetConfigurationResult> callback = null) {
            base.getConfiguration(sessionToken, queryParams, (GetConfigurationResult result) =>
            {
                // Set only when the base call left no response, so the original status code stays
                // visible to the callback.
                result.SeamResponse = result.SeamResponse ?? new SeamResponse(200L, SEAM_RESPONSE);

                // merge keys and default user config model
                KeyListModel keys = new KeyListModel();
                // The "keys" value must be a JSON array of strings, e.g. "[\"assetsQuality\"]";
                // without it no defaults are added.
                if (queryParams.ContainsKey("keys")) {
                    keys = JsonHelpers.AutoDeserialize<KeyListModel>(queryParams["keys"]);
                }

                // A failed call leaves UserConfigModel null; it is passed on as it is, with its
                // status.
                if (result.UserConfigModel != null) {
                    result.UserConfigModel = merge(keys, result.UserConfigModel, DEFAULT_USER_CONFIG_MODEL);
                }

                if (callback != null) {
                    callback(result);
                }
            });
        }
        /// <summary>
        /// With no query parameters there are no keys, so nothing is merged.
        /// </summary>
        public virtual void getConfiguration(string sessionToken, Action<GetConfigurationResult> callback = null) {
            getConfiguration(sessionToken, new Dictionary<string, string>(), callback);
        }
        #endregion getConfiguration
        #region getContextConfigurationHandler
        /**
         * 
         * Send the feature configuration models for the requested contextId and contextName defined in the Request body. &lt;br&gt;Call this endpoint to fetch feature configuration for a partiuclar context.
         * @param featureContextConfigModel  (required)
         * @return UserConfigModel
         */
        public new virtual void getContextConfiguration(FeatureContextConfigModel featureContextConfigModel, Dictionary<string, string> queryParams, Action<GetContextConfigurationResult> callback = null) {
            // Unlike getConfiguration, the keys come from the request model, so a null
            // featureContextConfigModel.keys throws inside merge.
            base.getContextConfiguration(featureContextConfigModel, queryParams, (GetContextConfigurationResult result) =>
            {
                result.SeamResponse = result.SeamResponse ?? new SeamResponse(200L, SEAM_RESPONSE);

                // merge keys and default user config model; a failed call leaves it null
                if (result.UserConfigModel != null) {
                    result.UserConfigModel = merge(featureContextConfigModel.keys, result.UserConfigModel, DEFAULT_USER_CONFIG_MODEL);
                }

                if (callback != null) {
                    callback(result);
                }
            });
        }
        public virtual void getContextConfiguration(FeatureContextConfigModel featureContextConfigModel, Action<GetContextConfigurationResult> callback = null) {
            getContextConfiguration(featureContextConfigModel, new Dictionary<string, string>(), callback);
        }
        #endregion getContextConfigurationHandler
	    #region merge
        /// <summary>
        /// Adds the default entry only for a requested key that is missing from userConfigModel,
        /// and it mutates userConfigModel. Example: keys [a,b], server [a], defaults [b,c] gives
        /// [a,b]. Keys absent from the defaults are skipped.
        /// </summary>
        private UserConfigModel merge(List<string> keys, UserConfigModel userConfigModel, UserConfigModel defaultUserConfigModel) {
            keys.ForEach(key =>
            {
                // A key the server already returned is never overridden; a repeated key is added
                // only once, because the first add makes the next lookup find it.
                if (userConfigModel.FindIndex(f => f.key == key) == -1) {
                    int index = defaultUserConfigModel.FindIndex(f => f.key == key);
                    if (index != -1) {
                        userConfigModel.Add(defaultUserConfigModel[index]);
                    }
                }
            });
            return userConfigModel;
        }
        #endregion merge
    }
}
