/*
 * Result for deleteLeaderboardConf, which sets only SeamResponse, whatever the status code.
 */
using Seam.SDK.Core;

namespace Seam.SDK.leaderboard.Result
{
	public class DeleteLeaderboardConfResult: SeamBaseResult
	{
	}
}
