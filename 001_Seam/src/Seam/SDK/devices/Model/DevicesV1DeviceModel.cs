/*
 * A device record with two string identifiers and nested device info, sent on register and
 * returned by device lookups.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.devices.Model
{
    [JsonSerialization]
    public class DevicesV1DeviceModel
    {
        public DevicesV1DeviceModel() {}

        public string id { get; set; }
        public string internalDeviceId { get; set; }
        public DevicesV1DeviceInfoModel info { get; set; }
    }
}
