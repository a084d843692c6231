using Seam.SDK.Core;
using Seam.SDK.winnerrush.Model;

namespace Seam.SDK.winnerrush.Result
{
    /// <summary>
    /// The updated configuration is set only on success.
    /// </summary>
    public class UpdateWinnerRushConfResult : SeamBaseResult
	{
		public UpdateWinnerRushConfResult():base(){}
		public WinnerRushV1ConfModel WinnerRushV1ConfModel {
			get;
			set;
		}
	}
}
