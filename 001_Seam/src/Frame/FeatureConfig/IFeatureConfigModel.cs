/*
 * Read access to config values by key. The Get methods return an object or a string, and the
 * TryGet methods report success and yield a typed out value. HasValues reports whether any values
 * exist.
 */
namespace Frame.FeatureConfig
{
	public interface IFeatureConfigModel
	{
		object GetConfigValue(string configKey);
        string GetConfigValueString(string configKey);
        bool TryGetConfigValue(string configKey, out object value);
        bool TryGetConfigValueAsString(string configKey, out string value);
		bool TryGetConfigValueAsBool(string configKey, out bool value);
		bool TryGetConfigValueAsInt(string configKey, out int value);
		bool TryGetConfigValueAsLong(string configKey, out long value);
		bool TryGetConfigValueAsType<T>(string configKey, out T value);
        bool HasValues();

	}
}
