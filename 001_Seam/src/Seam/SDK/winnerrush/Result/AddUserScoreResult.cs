using Seam.SDK.Core;

namespace Seam.SDK.winnerrush.Result
{
    /// <summary>
    /// Carries only the SeamResponse.
    /// </summary>
    public class AddUserScoreResult : SeamBaseResult
	{
		public AddUserScoreResult():base(){}
	}
}
