using Seam.SDK.Core;

namespace Seam.SDK.ads.Result
{
    /// <summary>
    /// The answer is the response text, read through getResponseJson.
    /// </summary>
    public class DenyRewardResult : SeamBaseResult
	{
		public DenyRewardResult():base(){}
	}
}
