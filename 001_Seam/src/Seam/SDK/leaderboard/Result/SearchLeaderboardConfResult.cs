/*
 * Result for searchLeaderboardConf. The search model is deserialized only on
 * SeamHttpStatusCodes.Ok and stays null otherwise.
 */
using Seam.SDK.Core;

using Seam.SDK.leaderboard.Model;

namespace Seam.SDK.leaderboard.Result
{
	public class SearchLeaderboardConfResult: SeamBaseResult
	{
		public LeaderBoardV1ConfSearchModel LeaderBoardV1ConfSearchModel { set; get; }
	}
}
