using Seam.SDK.Core;

namespace Seam.SDK.ads.Result
{
    /// <summary>
    /// Carries only the SeamResponse.
    /// </summary>
    public class RemoveRewardResult : SeamBaseResult
	{
		public RemoveRewardResult():base(){}
	}
}
