/*
 * Holds a single id, parsed from the body of a successful register or link call.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.devices.Model
{
    [JsonSerialization]
    public class DevicesV1DevicesResponseModel
    {
        public DevicesV1DevicesResponseModel() {}

        public string id { get; set; }
    }
}
