/*
 * JSON-serializable settings holding a Swrve app ID and app key.
 */
using Seam.SDK.Utils.Json;

namespace Raltero.Services.Messaging.Swrve
{
	[JsonSerialization]
	internal class SwrveConfigSettings
	{
		public int swrveAppID { get; set; }

		public string swrveAppKey { get; set; }
	}
}
