using Seam.SDK.Core;
using Seam.SDK.winnerrush.Model;

namespace Seam.SDK.winnerrush.Result
{
    /// <summary>
    /// The ranks are set only on success.
    /// </summary>
    public class GetRanksResult : SeamBaseResult
	{
		public GetRanksResult():base(){}
		public WinnerRushV1RanksModel WinnerRushV1RanksModel {
			get;
			set;
		}
	}
}
