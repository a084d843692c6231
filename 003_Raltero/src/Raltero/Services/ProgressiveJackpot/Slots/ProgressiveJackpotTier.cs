/*
 * Slots tier that decides whether a spin's winning lines trigger it and works out a value that
 * scales with the bet above the minimum bet.
 */
using System;
using System.Collections.Generic;
using Zenject;

namespace Raltero.Services.ProgressiveJackpot.Slots
{
	public class ProgressiveJackpotTier : AbstractProgressiveJackpotTierBase
	{
		public ProgressiveJackpotTier(string gameID, ProgressiveJackpotTierConfigModel configuration, IProgressiveJackpotService service, SignalBus signalBus)
			: base(gameID, configuration, service, signalBus)
		{ }

		/// <summary>
		/// Triggers are checked in configuration order, and for each trigger the lines are checked
		/// in order. The first line with the same symbol and exactly as many winCoords as the
		/// trigger's Ocurrences is returned, so four matching coords do not satisfy a trigger of
		/// three. Each line needs a string "symbol" and a list "winCoords", or the lookups or casts
		/// throw.
		/// </summary>
		public bool CanBeClaimed(List<object> winningLines, out Dictionary<string, object> winningCombination)
		{
			foreach (JackpotTierTrigger trigger in _configuration.Triggers)
			{
				foreach (Dictionary<string, object> winningLine in winningLines)
				{
					string symbol = (string)winningLine["symbol"];
					int ocurrences = ((List<object>)winningLine["winCoords"]).Count;
					if (symbol == trigger.Symbol && ocurrences == trigger.Ocurrences)
					{
						winningCombination = winningLine;
						return true;
					}
				}
			}
			winningCombination = null;
			return false;
		}

		public override long GetValue(long bet)
		{
			// A bet at or below the minimum bet is never scaled down; it gets the unscaled base
			// value.
			if (bet <= _configuration.MinimumBet)
			{
				return GetBaseValue();
			}

			if (!_disconnected)
			{
				double milliseconds = ((System.DateTime.Now - _lastDateChecked).TotalMilliseconds - 5000d) * _configuration.FeedRate;
				// The bet scales only the seed: seed 1000, minimum 100 and bet 300 give 3000, plus
				// the elapsed-time term and _lastFeed.
				return (long)System.Math.Truncate((double)bet / (double)_configuration.MinimumBet * _configuration.Seed + milliseconds) + _lastFeed;
			}

			// When disconnected, the scaled seed plus _lastFeed is returned, with no growth over
			// time.
			return (long)System.Math.Truncate((double)bet / (double)_configuration.MinimumBet * _configuration.Seed) + _lastFeed;
		}

		public override long GetBaseValue()
		{
			// Same time term as in GetValue's connected branch, but with the seed left unscaled.
			long lastFeed = (long)System.Math.Truncate(((System.DateTime.Now - _lastDateChecked).TotalMilliseconds - 5000d) * _configuration.FeedRate);
			return _configuration.Seed + _lastFeed + lastFeed;
		}
	}
}
