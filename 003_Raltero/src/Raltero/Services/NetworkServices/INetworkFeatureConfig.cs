/*
 * Reads config values by key as string or bool; the Try methods report success through their
 * return value.
 */
namespace Raltero.Services.NetworkServices {
  public interface INetworkFeatureConfig {
    bool TryGetConfigValueAsString(string configKey, out string value);
    string GetConfigValueString(string configKey);
    bool TryGetConfigValueAsBool(string configKey, out bool value);
  }
}
