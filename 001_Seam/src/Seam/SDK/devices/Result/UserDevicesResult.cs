/*
 * User-devices lookup result; its per-user list is set only on an OK response.
 */
using Seam.SDK.Core;
using Seam.SDK.devices.Model;

namespace Seam.SDK.devices.Result
{
    public class UserDevicesResult : SeamBaseResult
    {
        public UserDevicesResult() {}

        public DevicesV1UserDevicesResponseModel DevicesV1UserDevicesResponseModel { get; set; }
	}
}
