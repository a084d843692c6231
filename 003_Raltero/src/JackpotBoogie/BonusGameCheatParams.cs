/*
 * Bonus game parameters that also carry a cheat selection and a speed-run flag, all fixed at
 * construction and exposed read-only.
 */
using Raltero.Slots.Services.SpinService.Data;

namespace JackpotBoogie
{
	public class BonusGameCheatParams : IBonusGameParams
	{
		private long _betAmount;
		private float _auxValue;
		private CheatValues _cheatType;
		private bool _speedRun;

		public long betAmount
		{
			get { return _betAmount; }
		}

		public float auxValue
		{
			get { return _auxValue; }
		}

		public CheatValues cheatValue
		{
			get { return _cheatType; }
		}

		public bool speedRun
		{
			get { return _speedRun; }
		}

		/// <summary>
		/// Without the optional arguments, auxValue is 0 and speedRun is false.
		/// </summary>
		public BonusGameCheatParams(long betAmount, CheatValues cheat, float auxValue = 0, bool speedRun = false)
		{
			_betAmount = betAmount;
			_auxValue = auxValue;
			_cheatType = cheat;
			_speedRun = speedRun;
		}

		/// <summary>
		/// NoCheat is 0, so the default value of this enum means no cheat.
		/// </summary>
		public enum CheatValues
		{
			NoCheat = 0,
			StarWin = 1,
			EnsureBalloon = 2,
			EnsureDJ = 3,
			EnsurePartySaver = 4,
			EnsureTokens = 5,
			LowBoxes = 6,
			AllBoxes = 7,
			FTUE = 8,
		}
	}
}
