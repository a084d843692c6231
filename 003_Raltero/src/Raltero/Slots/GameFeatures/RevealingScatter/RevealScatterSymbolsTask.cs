/*
 * Sequence task that starts the scatter reveal. It collects the visible stopped tiles showing the
 * configured scatter symbol, reads the bonus spins and multiplier from the free spins model, and
 * hands all three to the reveal executor. Execute does not complete the task; it completes when
 * the executor raises Completed.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Tiles;
using System;
using System.Collections.Generic;

namespace Raltero.Slots.GameFeatures.RevealingScatter
{
	[SPKTask("RevealScatterSymbols", Description = "Reveal scatters")]
	public class RevealScatterSymbolsTask : AbstractTask
	{
		private IRevealingScatterExecutor revealingScatterExecutor;
		private IVisibleStoppedTilesModel visibleStoppedTilesModel;
		private IFreeSpinsModel freespinsDataProvider;
		private RevealingScatterVO revealingScatterVO;

		public RevealScatterSymbolsTask(IRevealingScatterExecutor revealingScatterExecutor, IVisibleStoppedTilesModel visibleStoppedTilesModel, IFreeSpinsModel freespinsDataProvider, RevealingScatterVO revealingScatterVO)
		{
			this.revealingScatterExecutor = revealingScatterExecutor;
			this.visibleStoppedTilesModel = visibleStoppedTilesModel;
			// Subscribed at construction, so every completion the executor reports calls this
			// task's Complete.
			this.revealingScatterExecutor.Completed += this.Complete;
			this.freespinsDataProvider = freespinsDataProvider;
			this.revealingScatterVO = revealingScatterVO;
		}

		public override void Execute()
		{
			List<ITileView> scattersWithPositions = visibleStoppedTilesModel.GetTilesWithSymbolID(revealingScatterVO.scatterSymbolID);
			// Both values are looked up by the enum member names as strings, then converted with
			// Convert.ToInt32.
			var bonusSpins = Convert.ToInt32(freespinsDataProvider.GameSpecificValues[RevealingScatterValues.freespins.ToString()]);
			var bonusMultiplier = Convert.ToInt32(freespinsDataProvider.GameSpecificValues[RevealingScatterValues.multiplier.ToString()]);
			revealingScatterExecutor.ShowScattersFromPosition(scattersWithPositions, bonusSpins, bonusMultiplier);
		}
	}
}
