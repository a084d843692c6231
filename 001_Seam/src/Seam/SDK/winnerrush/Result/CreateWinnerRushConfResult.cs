using Seam.SDK.Core;
using Seam.SDK.winnerrush.Model;

namespace Seam.SDK.winnerrush.Result
{
    /// <summary>
    /// The created configuration is set only on success.
    /// </summary>
    public class CreateWinnerRushConfResult : SeamBaseResult
	{
		public CreateWinnerRushConfResult():base(){}
		public WinnerRushV1ConfModel WinnerRushV1ConfModel {
			get;
			set;
		}
	}
}
