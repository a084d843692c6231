/*
 * Register call result; its id response model is set only on OK.
 */
using Seam.SDK.Core;
using Seam.SDK.devices.Model;

namespace Seam.SDK.devices.Result
{
    public class RegisterResult : SeamBaseResult
    {
        public RegisterResult() {}

        public DevicesV1DevicesResponseModel DevicesV1DevicesResponseModel { get; set; }
	}
}
