/*
 * JSON body for the user-devices lookup: a list of user ids and an int limit, which defaults to 0.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.devices.Model
{
    [JsonSerialization]
    public class DevicesV1UserDevicesRequestModel
    {
        public DevicesV1UserDevicesRequestModel() {}

        public List<string> userIds { get; set; }
        public int limit { get; set; }
    }
}
