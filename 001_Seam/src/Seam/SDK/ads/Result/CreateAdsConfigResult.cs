using Seam.SDK.Core;
using Seam.SDK.ads.Model;

namespace Seam.SDK.ads.Result
{
    /// <summary>
    /// The created config is set only on success.
    /// </summary>
    public class CreateAdsConfigResult : SeamBaseResult
	{
		public CreateAdsConfigResult():base(){}
		public AdsV1AdsConfig AdsV1AdsConfig {
			get;
			set;
		}
	}
}
