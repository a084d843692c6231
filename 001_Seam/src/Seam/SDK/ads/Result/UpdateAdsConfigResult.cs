using Seam.SDK.Core;
using Seam.SDK.ads.Model;

namespace Seam.SDK.ads.Result
{
    /// <summary>
    /// The updated config is set only on success.
    /// </summary>
    public class UpdateAdsConfigResult : SeamBaseResult
	{
		public UpdateAdsConfigResult():base(){}
		public AdsV1AdsConfig AdsV1AdsConfig {
			get;
			set;
		}
	}
}
