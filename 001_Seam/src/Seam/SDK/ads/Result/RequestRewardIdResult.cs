using Seam.SDK.Core;

namespace Seam.SDK.ads.Result
{
    /// <summary>
    /// The reward id is the response text itself, read through getResponseJson.
    /// </summary>
    public class RequestRewardIdResult : SeamBaseResult
	{
		public RequestRewardIdResult():base(){}
	}
}
