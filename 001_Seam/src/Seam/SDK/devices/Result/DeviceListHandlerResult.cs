/*
 * Device-list lookup result; its list model is filled only on an OK response.
 */
using Seam.SDK.Core;
using Seam.SDK.devices.Model;

namespace Seam.SDK.devices.Result
{
    public class DeviceListHandlerResult : SeamBaseResult
    {
        public DeviceListHandlerResult() {}

        public DevicesV1DeviceListResponseModel DevicesV1DeviceListResponseModel { get; set; }
	}
}
