/*
 * A list of per-user device entries, parsed from a successful user-devices lookup.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.devices.Model
{
    public class DevicesV1UserDevicesResponseModel : List<DevicesV1UserDevicesModel> {}
}
