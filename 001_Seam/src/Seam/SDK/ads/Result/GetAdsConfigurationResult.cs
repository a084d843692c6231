using Seam.SDK.Core;
using Seam.SDK.ads.Model;

namespace Seam.SDK.ads.Result
{
    /// <summary>
    /// The config is set only on success.
    /// </summary>
    public class GetAdsConfigurationResult : SeamBaseResult
	{
		public GetAdsConfigurationResult():base(){}
		public AdsV1AdsConfig AdsV1AdsConfig {
			get;
			set;
		}
	}
}
