/*
 * Runs the jackpot-win scatter reveal as a sequence task. Execute looks up the tiles at the
 * coordinates of the first win line and hides them, reads the free-spin count and the multiplier
 * from the free-spins model's game-specific values, and passes all of it, with that line's symbol
 * ID, to the reveal executor. The constructor subscribes Complete to the executor's Completed
 * event, so the task ends only when the executor reports back. Complete then shows the hidden
 * tiles again before calling the base Complete. The tile list stays in a field between Execute and
 * Complete for this.
 */
using System.Collections.Generic;
using Raltero.Slots.GameFeatures.RevealingScatter;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Tiles;
using UnityEngine;

namespace Diamond
{
    [SPKTask("Diamond-RevealScatterSymbolsForJackpotWin", Description = "Reveal scatters")]
    public class DiamondRevealScatterSymbolsForJackpotWinTask : AbstractTask
    {
        private IDiamondRevealingScatterExecutorJackpotWin revealingScatterExecutor;
        private IVisibleStoppedTilesModel visibleStoppedTilesModel;
        private IFreeSpinsModel freespinsDataProvider;
        private RevealingScatterVO revealingScatterVO;
        private WinDataProvider _winDataProvider;
        /// <summary>
        /// Holds the tiles that Execute hides and Complete shows again; it stays null until Execute
        /// runs.
        /// </summary>
        private List<ITileView> objects;
        public DiamondRevealScatterSymbolsForJackpotWinTask(
            IDiamondRevealingScatterExecutorJackpotWin revealingScatterExecutor,
            IVisibleStoppedTilesModel visibleStoppedTilesModel,
            IFreeSpinsModel freespinsDataProvider,
            RevealingScatterVO revealingScatterVO,
            WinDataProvider winDataProvider)
        {

            this.revealingScatterExecutor = revealingScatterExecutor;
            this.revealingScatterExecutor.Completed += Complete;

            this.visibleStoppedTilesModel = visibleStoppedTilesModel;
            this.freespinsDataProvider = freespinsDataProvider;
            this.revealingScatterVO = revealingScatterVO;
            _winDataProvider = winDataProvider;
        }

        protected override void Complete()
        {
            SymbolEnable(true);
            base.Complete();
        }

        /// <summary>
        /// Casts each tile to TileView to reach its GameObject, so every tile the model returns
        /// must be a TileView or the cast throws. If no tiles have been captured yet, it does
        /// nothing.
        /// </summary>
        private void SymbolEnable(bool enable)
        {
            if(objects == null)
                return;

            foreach (var symbolTile in objects)
            {
                ((TileView)symbolTile).transform.gameObject.SetActive(enable);
            }
        }
        public override void Execute()
        {
            // Only the first win line is used, and an empty win line list makes this index throw.
            objects = visibleStoppedTilesModel.GetTilesForCoords(_winDataProvider.GetWinLines()[0].WinCoordinates);
            SymbolEnable(false);
            // Both values are stored under the enum member names and converted with
            // Convert.ToInt32, so a stored "10" becomes 10.
            int freespinsAmount = System.Convert.ToInt32(freespinsDataProvider.GameSpecificValues[RevealingScatterValues.freespins.ToString()]);
            int multiplierAmount = System.Convert.ToInt32(freespinsDataProvider.GameSpecificValues[RevealingScatterValues.multiplier.ToString()]);
            revealingScatterExecutor.ShowScattersFromPosition(objects, freespinsAmount, multiplierAmount, _winDataProvider.GetWinLines()[0].SymbolID);
        }
    }
}
