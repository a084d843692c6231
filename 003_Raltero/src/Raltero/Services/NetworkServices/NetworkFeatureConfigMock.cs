/*
 * Config mock that treats every key as missing: the Try methods return false with false or an
 * empty string, and the direct string lookup returns null.
 */
namespace Raltero.Services.NetworkServices {
    public class NetworkFeatureConfigMock : INetworkFeatureConfig {
        public string GetConfigValueString(string configKey) {
            return null;
        }

        public bool TryGetConfigValueAsBool(string configKey, out bool value) {
            value = false;
            return false;
        }
        
        public bool TryGetConfigValueAsString(string configKey, out string value) {
            value = string.Empty;
            return false;
        }
    }
}
