using System.Collections.Generic;
using Raltero.Services.Analytics;

namespace Raltero.Modules.Games.Features
{
	public class TokenFairyAnalyticSignal : AnalyticSignal
	{
		public TokenFairyAnalyticSignal(
			string game_name, 
			string gameType, 
			long coinsBalance, 
			long coinsGained,
			Dictionary<string, object> data = null,
			string eventSubcode = null)
			: base("MTF", "PLAYED", eventSubcode, data = data ?? new Dictionary<string, object>(), false)
		{
			// With no dictionary given, the base call above creates one, and that one is filled here.

			// Add throws if the caller's dictionary already has any of these keys.
			data.Add("from_where", game_name);
			data.Add("trigger", "auto-pop-up");
			data.Add("game_name", game_name);
			data.Add("game_type", gameType);
			data.Add("coins_balance", coinsBalance);
			data.Add("coins_gained", coinsGained);
		}
	}
}
