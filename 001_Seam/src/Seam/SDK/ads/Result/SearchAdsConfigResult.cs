using Seam.SDK.Core;

namespace Seam.SDK.ads.Result
{
    /// <summary>
    /// Carries only the SeamResponse.
    /// </summary>
    public class SearchAdsConfigResult : SeamBaseResult
	{
		public SearchAdsConfigResult():base(){}
	}
}
