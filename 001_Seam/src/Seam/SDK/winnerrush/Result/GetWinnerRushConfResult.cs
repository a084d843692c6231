using Seam.SDK.Core;
using Seam.SDK.winnerrush.Model;

namespace Seam.SDK.winnerrush.Result
{
    /// <summary>
    /// The configuration is set only on success.
    /// </summary>
    public class GetWinnerRushConfResult : SeamBaseResult
	{
		public GetWinnerRushConfResult():base(){}
		public WinnerRushV1ConfModel WinnerRushV1ConfModel {
			get;
			set;
		}
	}
}
