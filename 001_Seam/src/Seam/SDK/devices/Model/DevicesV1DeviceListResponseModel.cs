/*
 * A list of device models, parsed from the body of a successful device-list lookup.
 */
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.devices.Model
{
    public class DevicesV1DeviceListResponseModel : List<DevicesV1DeviceModel> {}
}
