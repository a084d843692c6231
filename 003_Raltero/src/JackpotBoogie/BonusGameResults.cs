/*
 * Mutable bonus game outcome: payout and free spins, both writable after construction.
 */
using Raltero.Slots.Services.SpinService.Data;

namespace JackpotBoogie
{
	public class BonusGameResults : IBonusGameResults
	{
		private long _payout;

		public long payout
		{
			get { return _payout; }
			set { _payout = value; }
		}

		public int freeSpins { get; set; }

		public BonusGameResults(long payout)
		{
			_payout = payout;
		}

		/// <summary>
		/// Leaves payout and freeSpins at zero.
		/// </summary>
		public BonusGameResults()
		{
			
		}
	}
}
