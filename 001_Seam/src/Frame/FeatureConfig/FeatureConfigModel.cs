/*
 * Stores the merged feature-config dictionary and answers typed lookups against it. Update creates
 * or merges the store. GetConfigValue throws when the store or key is missing, while the TryGet
 * family logs and returns false instead. The typed getters build on one another:
 * TryGetConfigValueAsString wraps TryGetConfigValue, the int, long and JSON getters parse that
 * string form, and the bool getter converts the raw value.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;
using UnityEngine;

namespace Frame.FeatureConfig
{
    public class FeatureConfigModel : IFeatureConfigModel
    {
        public const string S3BucketUrl = "s3BucketUrl";

        /// <summary>
        /// Null until the first Update; HasValues and every getter test this before reading.
        /// </summary>
        private Dictionary<string, object> currentFeatureConfigSet;

        public void Update(Dictionary<string, object> updatedConfig)
        {
            // The first update adopts the passed dictionary itself, not a copy, so later merges
            // also change that caller-held instance.
            if (currentFeatureConfigSet == null)
            {
                currentFeatureConfigSet = updatedConfig;
            }
            else
            {
                // Later values win: merging {a:2,b:3} into {a:1} gives {a:2,b:3}, and keys absent
                // from the update are kept.
                foreach (var kvp in updatedConfig)
                {
                    if (currentFeatureConfigSet.ContainsKey(kvp.Key))
                    {
                        currentFeatureConfigSet[kvp.Key] = kvp.Value;
                    }
                    else
                    {
                        currentFeatureConfigSet.Add(kvp.Key, kvp.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the config value corresponding to the given key, from the current feature config set
        /// </summary>
        /// <param name="configKey">Config key.</param>
        /// <returns>Feature config value, null if there is no mapping for the given key</returns>
        public object GetConfigValue(string configKey)
        {
            if (currentFeatureConfigSet == null)
            {
                Debug.LogError("SeamFeatureConfig::GetConfigValue - Feature configurations map is null. Have you forgotten to fetch the values at bootstrap?");
                throw new InvalidOperationException("Feature configurations map is null.");
            }

            // A null or empty key is rejected with the same exception as an unknown one, before
            // any lookup.
            if (string.IsNullOrEmpty(configKey) || !currentFeatureConfigSet.ContainsKey(configKey))
            {
                Debug.LogErrorFormat("SeamFeatureConfig::GetConfigValue - There is no feature config corresponding to the given key. Key Name - {0}", configKey);
                throw new ConfigKeyNotFoundException(configKey);
            }

            return currentFeatureConfigSet[configKey];
        }

        public string GetConfigValueString(string configKey)
        {
            // Convert.ToString turns a null value into an empty string, so a key mapped to null
            // yields string.Empty rather than an error.
            return Convert.ToString(GetConfigValue(configKey));
        }

        /// <summary>
        /// Non-throwing counterpart of GetConfigValue: the same checks log and return false, with
        /// value left null.
        /// </summary>
        public bool TryGetConfigValue(string configKey, out object value)
        {
            value = null;
            if (currentFeatureConfigSet == null)
            {
                Debug.LogError("SeamFeatureConfig::GetConfigValue - Feature configurations map is null. Have you forgotten to fetch the values at bootstrap?");
                return false;
            }

            if (string.IsNullOrEmpty(configKey) || !currentFeatureConfigSet.ContainsKey(configKey))
            {
                Debug.LogErrorFormat("SeamFeatureConfig::GetConfigValue - There is no feature config corresponding to the given key. Key Name - {0}", configKey);
                return false;
            }

            // The key has already been confirmed present, so this guarded read is the last point
            // of failure before returning true.
            try
            {
                value = currentFeatureConfigSet[configKey];
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat("SeamFeatureConfig::GetConfigValue - Exception trying to fetch value for the given key {0}. Exception message - {1}", configKey, ex.Message);
                return false;
            }

            return true;
        }

        public bool TryGetConfigValueAsString(string configKey, out string value)
        {
            object rawValue = string.Empty;
            value = string.Empty;
            // The out call overwrites rawValue's initial value; on failure, value stays
            // string.Empty.
            if (!TryGetConfigValue(configKey, out rawValue))
            {
                return false;
            }

            value = Convert.ToString(rawValue);
            return true;
        }

        public bool TryGetConfigValueAsBool(string configKey, out bool value)
        {
            object rawValue = false;
            value = false;
            if (!TryGetConfigValue(configKey, out rawValue))
            {
                return false;
            }

            try
            {
                // Convert.ToBoolean accepts bool, the strings true and false in any case, and
                // numbers, where non-zero means true. For example, yes throws FormatException, and
                // a type with no conversion throws InvalidCastException; both are logged and
                // return false. A null value converts to false and still returns true.
                value = Convert.ToBoolean(rawValue);
                return true;
            }
            catch (FormatException)
            {
                Debug.LogErrorFormat("SeamFeatureConfig::TryGetConfigValueAsBool - Config value was not in a format suitable for boolean conversion. Key - {0} Value - {1}", configKey, rawValue);
            }
            catch (InvalidCastException)
            {
                Debug.LogErrorFormat("SeamFeatureConfig::TryGetConfigValueAsBool - There is no conversion for the given type to bool. Key - {0}", configKey);
            }

            return false;
        }

        public bool TryGetConfigValueAsInt(string configKey, out int value)
        {
            string stringValue = string.Empty;
            value = 0;
            if (!TryGetConfigValueAsString(configKey, out stringValue))
            {
                return false;
            }

            try
            {
                // Parses the string form: a stored 42 becomes 42 with true, while an empty string,
                // 4.5 or 3000000000 (beyond int range) returns false with value 0.
                if (!string.IsNullOrEmpty(stringValue))
                {
                    return int.TryParse(stringValue, out value);
                }
            }
            catch (FormatException)
            {
                Debug.LogErrorFormat("SeamFeatureConfig::TryGetConfigValueAsBool - Config value was not in a format suitable for boolean conversion. Key - {0} Value - {1}", configKey, stringValue);
            }
            catch (InvalidCastException)
            {
                Debug.LogErrorFormat("SeamFeatureConfig::TryGetConfigValueAsBool - There is no conversion for the given type to bool. Key - {0}", configKey);
            }

            return false;
        }

        public bool TryGetConfigValueAsLong(string configKey, out long value)
        {
            string stringValue = string.Empty;
            value = 0;
            if (!TryGetConfigValueAsString(configKey, out stringValue))
            {
                return false;
            }

            try
            {
                if (!string.IsNullOrEmpty(stringValue))
                {
                    // Works like the int case but with the long range, so 3000000000 parses here.
                    return long.TryParse(stringValue, out value);
                }
            }
            catch (FormatException)
            {
                Debug.LogErrorFormat("SeamFeatureConfig::TryGetConfigValueAsBool - Config value was not in a format suitable for boolean conversion. Key - {0} Value - {1}", configKey, stringValue);
            }
            catch (InvalidCastException)
            {
                Debug.LogErrorFormat("SeamFeatureConfig::TryGetConfigValueAsBool - There is no conversion for the given type to bool. Key - {0}", configKey);
            }

            return false;
        }

        public bool TryGetConfigValueAsType<T>(string configKey, out T value)
        {
            value = default(T);
            string stringValue = string.Empty;
            if (!TryGetConfigValueAsString(configKey, out stringValue))
            {
                return false;
            }

            try
            {
                // An empty string form, including one from a null stored value, returns false with
                // default(T). Otherwise the string goes to JsonHelpers.AutoDeserialize for T, and
                // any exception from that call or the cast is logged and returns false.
                if (!string.IsNullOrEmpty(stringValue))
                {
                    value = (T)JsonHelpers.AutoDeserialize(typeof(T), stringValue);
                    return true;
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat("SeamFeatureConfig::TryGetConfigValueAsType - Config value was not in a format suitable for JSON parsing. Key - {0} Value - {1}.\n{2}", 
                    configKey, stringValue, e);
            }

            return false;
        }

        public bool HasValues()
        {
            // True once any Update has run, even if it supplied no keys.
            return currentFeatureConfigSet != null;
        }
    }
}
