/*
 * Slots progressive jackpot that creates and injects one Slots tier per configured tier and
 * registers the tiers in _tiers by ascending minimum bet. It also scans a spin's winning patterns
 * for the tier that a win can claim.
 */
using System.Collections.Generic;
using System.Linq;
using Zenject;

namespace Raltero.Services.ProgressiveJackpot.Slots
{
	public class ProgressiveJackpot : AbstractProgressiveJackpotBase
	{
		public ProgressiveJackpot(ProgressiveJackpotConfigModel configuration, int pollFrequency, IProgressiveJackpotService jackpotService, SignalBus signalBus, DiContainer container)
			: base(configuration, pollFrequency, jackpotService, signalBus, container)
		{ }

		protected override void InitializeTiers()
		{
			List<ProgressiveJackpotTier> tiers = new List<ProgressiveJackpotTier>();
			foreach (ProgressiveJackpotTierConfigModel tierConfig in _config.Tiers)
			{
				ProgressiveJackpotTier tier = new ProgressiveJackpotTier(_config.GameID, tierConfig, _jackpotService, _signalBus);
				_container.Inject(tier);
				tiers.Add(tier);
			}
			//SORT TIERS BY MINIMUM BET
			tiers = tiers.OrderBy(t => t.MinimumBet).ToList();
			foreach (ProgressiveJackpotTier tier in tiers)
			{
				_tiers.Add(tier.Tier, tier);
			}
		}

		/// <summary>
		/// Tiers are tried from last to first, so when Tiers follows the ascending minimum bet
		/// order, the most expensive eligible tier that matches wins. With tiers at 100 and 1000,
		/// the 1000 tier is checked first. Without a match, tierName comes back empty and
		/// winningCombination null.
		/// </summary>
		public bool CheckPossibleJackpot(List<object> winPatterns, out string tierName, out Dictionary<string, object> winningCombination)
		{
			tierName = string.Empty;
			IList<string> tiers = Tiers;
			for (int i = tiers.Count - 1; i >= 0; i--)
			{
				// The as-cast relies on _tiers holding Slots tiers, which are the only kind
				// InitializeTiers adds.
				ProgressiveJackpotTier tier = _tiers[tiers[i]] as ProgressiveJackpotTier;
				// Because && short-circuits, CanBeClaimed runs only for tiers that are eligible at
				// _lastBet.
				if (tier.IsElegible(_lastBet) && tier.CanBeClaimed(winPatterns, out winningCombination))
				{
					tierName = _tiers[tiers[i]].Tier;
					return true;
				}
			}
			winningCombination = null;
			return false;
		}
	}
}
