/*
 * Result for getLeaderboardConf. LeaderBoardV1ConfModel is set only on SeamHttpStatusCodes.Ok and
 * is null otherwise.
 */
using Seam.SDK.Core;

using Seam.SDK.leaderboard.Model;

namespace Seam.SDK.leaderboard.Result
{
	public class GetLeaderboardConfResult: SeamBaseResult
	{
		public LeaderBoardV1ConfModel LeaderBoardV1ConfModel { set; get; }
	}
}
