/*
 * Result for createLeaderboardConf. LeaderBoardV1ConfModel is filled only on status 201; otherwise
 * it stays null and an error is logged.
 */
using Seam.SDK.Core;

using Seam.SDK.leaderboard.Model;

namespace Seam.SDK.leaderboard.Result
{
	public class CreateLeaderboardConfResult: SeamBaseResult
	{
		public LeaderBoardV1ConfModel LeaderBoardV1ConfModel { set; get; }
	}
}
