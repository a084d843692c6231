using Seam.SDK.Core;

namespace Seam.SDK.ads.Result
{
    /// <summary>
    /// The claim answer is the response text, read through getResponseJson.
    /// </summary>
    public class ClaimRewardResult : SeamBaseResult
	{
		public ClaimRewardResult():base(){}
	}
}
