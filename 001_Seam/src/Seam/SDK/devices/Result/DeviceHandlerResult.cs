/*
 * Device lookup result; its device model is filled only on an OK response.
 */
using Seam.SDK.Core;
using Seam.SDK.devices.Model;

namespace Seam.SDK.devices.Result
{
    public class DeviceHandlerResult : SeamBaseResult
    {
        public DeviceHandlerResult() {}

        public DevicesV1DeviceModel DevicesV1DeviceModel { get; set; }
	}
}
