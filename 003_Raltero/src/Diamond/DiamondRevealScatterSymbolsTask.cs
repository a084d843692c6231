/*
 * Plays the scatter reveal for the first win line. The tiles at that line's coordinates are
 * hidden, and the free-spin count and multiplier are read from the free-spins model. The executor
 * then animates scatters from those tiles. When the executor raises Completed, which the
 * constructor hooks up, the tiles are shown again before the task completes.
 */
using System;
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
    [SPKTask("Diamond-RevealScatterSymbols", Description = "Reveal scatters")]
    public class DiamondRevealScatterSymbolsTask : AbstractTask
    {
        private IDiamondRevealingScatterExecutor revealingScatterExecutor;
        private IVisibleStoppedTilesModel visibleStoppedTilesModel;
        private IFreeSpinsModel freespinsDataProvider;
        private RevealingScatterVO revealingScatterVO;
        private WinDataProvider _winDataProvider;

        public DiamondRevealScatterSymbolsTask(IDiamondRevealingScatterExecutor revealingScatterExecutor, IVisibleStoppedTilesModel visibleStoppedTilesModel, IFreeSpinsModel freespinsDataProvider, RevealingScatterVO revealingScatterVO, WinDataProvider winDataProvider)
        {
            this.revealingScatterExecutor = revealingScatterExecutor;
            this.visibleStoppedTilesModel = visibleStoppedTilesModel;
            // Any completion raised by the executor finishes this task, and the hidden tiles are
            // re-enabled first.
            this.revealingScatterExecutor.Completed += Complete;
            this.freespinsDataProvider = freespinsDataProvider;
            this.revealingScatterVO = revealingScatterVO;
            _winDataProvider = winDataProvider;
        }

        protected override void Complete()
        {
            SymbolEnable(true);
            base.Complete();
        }

        private void SymbolEnable(bool enable)
        {
            // Complete can run before Execute has gathered any tiles, and then there is nothing to
            // re-enable.
            if (objects == null)
            {
                return;
            }

            foreach (var VARIABLE in objects)
            {
                ((TileView)VARIABLE).transform.gameObject.SetActive(enable);
            }
        }

        /// <summary>
        /// Tiles of the first win line, kept between Execute and Complete so that the same tiles
        /// are hidden and then shown again.
        /// </summary>
        private List<ITileView> objects;
        public override void Execute()
        {
            // Needs at least one win line, since element 0 is read directly.
            Debug.Log("Win Symbol is: " + _winDataProvider.GetWinLines()[0].SymbolID);
            objects = visibleStoppedTilesModel.GetTilesForCoords(_winDataProvider.GetWinLines()[0].WinCoordinates);
            SymbolEnable(false);
            // Values are looked up by the enum member's name, such as the key "freespins", and
            // then converted, so a stored "10" becomes 10.
            int incommingFreespins = Convert.ToInt32(freespinsDataProvider.GameSpecificValues[RevealingScatterValues.freespins.ToString()]);
            int incommingMultiplier = Convert.ToInt32(freespinsDataProvider.GameSpecificValues[RevealingScatterValues.multiplier.ToString()]);
            revealingScatterExecutor.ShowScattersFromPosition(objects, incommingFreespins, incommingMultiplier, _winDataProvider.GetWinLines()[0].SymbolID );
        }
    }
}
