/*
 * Bingo tier whose value ignores the bet. While connected, the value grows with elapsed time times
 * the feed rate, on top of the seed and the last feed. When disconnected, it stays at the seed
 * plus the last feed.
 */
using System;
using Zenject;

namespace Raltero.Services.ProgressiveJackpot.Bingo
{
	public class ProgressiveJackpotTier : AbstractProgressiveJackpotTierBase
	{
		public ProgressiveJackpotTier(string gameID, ProgressiveJackpotTierConfigModel configuration, IProgressiveJackpotService service, SignalBus signalBus)
			: base(gameID, configuration, service, signalBus)
		{ }

		public override long GetValue(long bet)
		{
			if (!_disconnected)
			{
				return GetBaseValue();
			}
			return _configuration.Seed + _lastFeed;
		}

		public override long GetBaseValue()
		{
			// Time since the last check, minus 5000 ms, times FeedRate, truncated: 8000 ms at rate
			// 0.5 adds 1500, and under 5000 ms the added term is negative.
			long lastFeed = (long)System.Math.Truncate(((System.DateTime.Now - _lastDateChecked).TotalMilliseconds - 5000d) * _configuration.FeedRate);
			return _configuration.Seed + _lastFeed + lastFeed;
		}
	}
}
