/*
 * Carries the id that getLeaderboardConf puts into its URL path. If the id is null, the call stops
 * before any request or callback.
 */
using System.Dynamic;

using Seam.SDK.Utils.Json;

namespace Seam.SDK.leaderboard.Path
{
	[JsonSerialization]
	public class GetLeaderboardConfPathObject
	{
		public string id { get; set; }
	}
}
