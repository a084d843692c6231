/*
 * Supplies the four segments that getRanks fills into {path}/{scope}/{item}/{when}. If any one is
 * null, it logs an error and returns with no request or callback.
 */
using System.Dynamic;

using Seam.SDK.Utils.Json;

namespace Seam.SDK.leaderboard.Path
{
	[JsonSerialization]
	public class GetRanksPathObject
	{
		public string path { get; set; }

		public string scope { get; set; }

		public string item { get; set; }

		public string when { get; set; }
	}
}
