/*
 * Pairs one user id with a list of device models; it is one element of the user-devices lookup
 * response.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.devices.Model
{
    [JsonSerialization]
    public class DevicesV1UserDevicesModel
    {
        public DevicesV1UserDevicesModel() {}

        public string userId { get; set; }
        public List<DevicesV1DeviceModel> devices { get; set; }
    }
}
