/*
 * Bundles the parameters and results exchanged with a bonus game.
 */
using Raltero.Slots.Services.SpinService.Data;

namespace JackpotBoogie
{
	public class BonusGameArgs
	{
		public IBonusGameParams Parameters;
		public IBonusGameResults Results;

		/// <summary>
		/// Results start with a payout of zero for the game to fill in.
		/// </summary>
		public BonusGameArgs(long betAmount, float auxValue = 0)
		{
			Parameters = new BonusGameParams(betAmount, auxValue);
			Results = new BonusGameResults(0);
		}

		public BonusGameArgs(IBonusGameParams p, IBonusGameResults r)
		{
			Parameters = p;
			Results = r;
		}
	}
}
