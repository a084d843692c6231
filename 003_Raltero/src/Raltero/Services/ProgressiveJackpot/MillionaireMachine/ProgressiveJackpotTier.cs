/*
 * Millionaire Machine tier whose value does not depend on the bet. While connected, the value
 * keeps rising from the seed plus the last feed. Once disconnected, it freezes at the seed plus
 * the last feed.
 */
using System;
using Zenject;

namespace Raltero.Services.ProgressiveJackpot.MillionaireMachine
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
			// Elapsed milliseconds minus 5000, times FeedRate, truncated: 15000 ms at rate 2 gives
			// 20000 on top of the seed and _lastFeed.
			long lastFeed = (long)System.Math.Truncate(((System.DateTime.Now - _lastDateChecked).TotalMilliseconds - 5000d) * _configuration.FeedRate);
			return _configuration.Seed + _lastFeed + lastFeed;
		}
	}
}
