/*
 * Carries the deviceId placed into the device lookup route; a null id stops the call with a logged
 * error.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.devices.Path
{
    [JsonSerialization]
    public class DeviceHandlerPathObject
    {
        public DeviceHandlerPathObject() {}

        public string deviceId
        {
            get;
            set;
        }

    }
}
