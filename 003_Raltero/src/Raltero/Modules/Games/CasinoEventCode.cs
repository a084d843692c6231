/*
 * Message types for game and sublobby navigation, plus string subcodes for game events. Unlike the
 * bingo signals, these classes use public writable fields, so a receiver can change a value that
 * later receivers will see. Several signals carry no data and are told apart only by their type.
 */
namespace Raltero.Modules.Games
{
	public class GameTriggeredSignal
	{
		public string GameId;		
		public string FromWhere;		
		public string SessionId;		
		public int TileNumber;		

		/// <summary>
		/// Optional parts default to empty strings and a tile number of -1, which receivers can
		/// test for when no tile was given.
		/// </summary>
		public GameTriggeredSignal(string gameId, string fromWhere = "", string sessionId = "", int tileNumber = -1)
		{
			GameId = gameId;
			FromWhere = fromWhere;
			SessionId = sessionId;
			TileNumber = tileNumber;
		}
	}
	public class SublobbyTriggeredSignal
	{
		public string SublobbyId;
		public string FromWhere;

		public SublobbyTriggeredSignal(string sublobbyId, string fromWhere = "")
		{
			SublobbyId = sublobbyId;
			FromWhere = fromWhere;
		}
	}
	public class GameEnteredSignal
	{		
	}
	public class SublobbyEnteredSignal
	{		
	}
	/// <summary>
	/// Reward for a game: coins as long and medallions as int.
	/// </summary>
	public class SublobbyRewardSignal
	{		
		public string GameId;
		public long CoinsGained;
		public int MedallionsGained;

		public SublobbyRewardSignal(string gameId, long coinsGained, int medallionsGained)
		{
			GameId = gameId;
			CoinsGained = coinsGained;
			MedallionsGained = medallionsGained;
		}
	}	
	public class GameClosedSignal
	{		
	}	
	public class OutOfTokensSignal
	{
		public long TotalBet;

		public OutOfTokensSignal(long totalBet)
		{
			TotalBet = totalBet;
		}
	}
	public class GameIdleSignal
	{		
	}	
	public class BetPlacedSignal
	{
		public long TotalBet;

		public BetPlacedSignal(long totalBet)
		{
			TotalBet = totalBet;
		}
	}
	/// <summary>
	/// Start, Complete and Success are upper case, while Cancel, Extra, Open, Close and Error are
	/// capitalised words, so exact string comparisons must match that case.
	/// </summary>
	public static class GameEventSubcodes
	{
		public static readonly string Start = "START";
		public static readonly string Complete = "COMPLETE";
		public static readonly string Cancel = "Cancel";
		public static readonly string Extra = "Extra";
		public static readonly string Success = "SUCCESS";
		public static readonly string Open = "Open";
		public static readonly string Close = "Close";
		public static readonly string Error = "Error";
	}
}
