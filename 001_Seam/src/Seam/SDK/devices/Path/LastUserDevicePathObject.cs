/*
 * Carries the userId placed into the last-user-device route; a null id stops the call with a
 * logged error.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.devices.Path
{
    [JsonSerialization]
    public class LastUserDevicePathObject
    {
        public LastUserDevicePathObject() {}

        public string userId
        {
            get;
            set;
        }

    }
}
