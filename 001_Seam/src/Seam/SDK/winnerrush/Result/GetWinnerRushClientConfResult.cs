using Seam.SDK.Core;
using Seam.SDK.winnerrush.Model;

namespace Seam.SDK.winnerrush.Result
{
    /// <summary>
    /// The client configuration is set only on success.
    /// </summary>
    public class GetWinnerRushClientConfResult : SeamBaseResult
	{
		public GetWinnerRushClientConfResult():base(){}
		public WinnerRushV1ClientConfModel WinnerRushV1ClientConfModel {
			get;
			set;
		}
	}
}
