/*
 * Result for getRanks. LeaderBoardV1RanksModel is set only on SeamHttpStatusCodes.Ok, so check it
 * for null.
 */
using Seam.SDK.Core;

using Seam.SDK.leaderboard.Model;

namespace Seam.SDK.leaderboard.Result
{
	public class GetRanksResult: SeamBaseResult
	{
		public LeaderBoardV1RanksModel LeaderBoardV1RanksModel { set; get; }
	}
}
