/*
 * Passes string and bool config lookups by key straight to the Frame feature config model, with no
 * defaults or caching of its own.
 */
using Frame.FeatureConfig;

namespace Raltero.Services.NetworkServices {
    public class NetworkFeatureConfig : INetworkFeatureConfig {
        private readonly IFeatureConfigModel _configModel;
  
        public NetworkFeatureConfig(IFeatureConfigModel configModel) {
            _configModel = configModel;
        }

        /// <summary>
        /// Unlike the Try methods, gives no found flag, so a missing key surfaces however Frame
        /// reports it.
        /// </summary>
        public string GetConfigValueString(string configKey) {
            return _configModel.GetConfigValueString(configKey);
        }

        public bool TryGetConfigValueAsBool(string configKey, out bool value) {
            return _configModel.TryGetConfigValueAsBool(configKey, out value);
        }
        
        public bool TryGetConfigValueAsString(string configKey, out string value) {
            return _configModel.TryGetConfigValueAsString(configKey, out value);
        }
    }
}
