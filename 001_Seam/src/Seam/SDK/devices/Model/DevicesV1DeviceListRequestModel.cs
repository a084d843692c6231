/*
 * A list of strings, serialized as the JSON array body of the device-list POST.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.devices.Model
{
    public class DevicesV1DeviceListRequestModel : List<string> {}
}
