/*
 * Holds the Dond values read from a spin result: the bonus-case win order, the bonus-case win
 * total and the game data.
 */
using System.Collections.Generic;

namespace Raltero.Slots.GameFeatures.Dond.SpinService
{
	public class DondSpinValue
	{
		public List<long> bonusCaseWinOrder { get; set; }
		public long? bonusCaseWin { get; set; }
		public DondGameData dondGame { get; set; }
	}
}
