/*
 * Ignores every key and returns the caller's default, so flags read false and numbers zero unless
 * the caller passes another default.
 */
using UnityEngine;
using Frame.ConfigurationProxy;

namespace Raltero.Modules.Games
{
	public class FakeRalteroConfigurationProxy : IRalteroConfigurationProxy
	{
		public bool GetConfigurationEnabled(string key, bool defaultValue = false)
		{
			return defaultValue;
		}

	    public long GetConfigurationValueLong(string key, long defaultValue = 0)
	    {
	        return defaultValue;
	    }
    }
}
