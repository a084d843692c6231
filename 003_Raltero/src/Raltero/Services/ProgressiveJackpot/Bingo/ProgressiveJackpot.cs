/*
 * Bingo progressive jackpot that builds its tiers from configuration. It creates one Bingo tier
 * per configured tier and fills each tier's dependencies from the container. It then registers all
 * tiers in _tiers under their tier names, in ascending minimum bet order.
 */
using System.Collections.Generic;
using System.Linq;
using Zenject;

namespace Raltero.Services.ProgressiveJackpot.Bingo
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
			// OrderBy is a stable sort, so tiers that share a MinimumBet are added in their
			// configuration order.
			foreach (ProgressiveJackpotTier tier in tiers)
			{
				_tiers.Add(tier.Tier, tier);
			}
		}
	}
}
