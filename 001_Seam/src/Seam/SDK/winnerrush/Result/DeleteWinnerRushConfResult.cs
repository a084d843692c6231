using Seam.SDK.Core;

namespace Seam.SDK.winnerrush.Result
{
    /// <summary>
    /// Carries only the SeamResponse.
    /// </summary>
    public class DeleteWinnerRushConfResult : SeamBaseResult
	{
		public DeleteWinnerRushConfResult():base(){}
	}
}
