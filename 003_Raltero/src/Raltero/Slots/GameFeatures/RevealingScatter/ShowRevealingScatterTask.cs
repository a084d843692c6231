/*
 * Sequence task that starts the scatter reveal for tiles showing the symbol held in
 * SCATTER_SYMBOL, passing the bonus spins and multiplier read from the free spins model to the
 * reveal executor. Execute does not complete the task; Complete runs when the executor raises
 * Completed.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Tiles;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.RevealingScatter
{
    [SPKTask("ShowRevealingScatter")]
    public class ShowRevealingScatterTask : AbstractTask
    {
        /// <summary>
        /// The field is public and static, so setting it changes the symbol searched for by every
        /// instance of this task.
        /// </summary>
        public static string SCATTER_SYMBOL = "S";
        private IRevealingScatterExecutor revealingScatterExecutor;
        private IVisibleStoppedTilesModel visibleStoppedTilesModel;
        private IFreeSpinsModel freespinsDataProvider;

        [Inject]
        public void Initialize(IRevealingScatterExecutor revealingScatterExecutor, IVisibleStoppedTilesModel visibleStoppedTilesModel, IFreeSpinsModel freespinsDataProvider)
        {
            this.revealingScatterExecutor = revealingScatterExecutor;
            this.visibleStoppedTilesModel = visibleStoppedTilesModel;
            // Subscribed during injection, so each completion the executor reports calls Complete
            // on this task.
            this.revealingScatterExecutor.Completed += this.Complete;
            this.freespinsDataProvider = freespinsDataProvider;
        }

        public override void Execute()
        {
            List<ITileView> scattersWithPositions = visibleStoppedTilesModel.GetTilesWithSymbolID(SCATTER_SYMBOL);
            
            var bonusSpins = Convert.ToInt32(freespinsDataProvider.GameSpecificValues[RevealingScatterValues.freespins.ToString()]);
            var bonusMultiplier = Convert.ToInt32(freespinsDataProvider.GameSpecificValues[RevealingScatterValues.multiplier.ToString()]);
            revealingScatterExecutor.ShowScattersFromPosition(scattersWithPositions, bonusSpins, bonusMultiplier);
        }
    }
}
