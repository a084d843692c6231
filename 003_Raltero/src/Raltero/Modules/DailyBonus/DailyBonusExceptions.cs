/*
 * Exceptions the service creates and logs as handled when a bonus or config fetch fails, carrying
 * the raw response JSON in the message.
 */
using System;

namespace Raltero.Modules.DailyBonus
{
	public class DailyBonusFetchException : Exception
	{
		public DailyBonusFetchException(string json) : base(string.Format("Daily Bonus fetch failed. Check response - {0}",
			json))
		{
		}
	}

	public class DailyBonusConfigFetchException : Exception
	{
		public DailyBonusConfigFetchException(string json) : base(string.Format(
			"Daily Bonus get config failed. Check response - {0}", json))
		{
		}
	}
}
