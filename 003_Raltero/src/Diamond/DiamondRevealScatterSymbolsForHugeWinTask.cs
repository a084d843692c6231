/*
 * Runs the huge-win scatter reveal as a sequence task. Execute logs the first win line's symbol,
 * reads the free-spin and multiplier values from the free-spins model and starts the executor's
 * animation. When the executor raises Completed, Complete re-activates any stored tile objects and
 * then finishes the task through the base class.
 */
using System;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.GameFeatures.RevealingScatter;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Tiles;
using UnityEngine;
using System.Collections.Generic;
using Raltero.Slots.BetModifier;

namespace Diamond
{
    [SPKTask("Diamond-RevealScatterSymbolsForHugeWin", Description = "Reveal scatters")]
    public class DiamondRevealScatterSymbolsForHugeWinTask : AbstractTask
    {
        public DiamondRevealScatterSymbolsForHugeWinTask(IDiamondRevealingScatterExecutorHugeWin revealingScatterExecutor,
            IVisibleStoppedTilesModel visibleStoppedTilesModel, IFreeSpinsModel freespinsDataProvider, RevealingScatterVO revealingScatterVO, WinDataProvider winDataProvider)
        {
            this.revealingScatterExecutor = revealingScatterExecutor;
            this.visibleStoppedTilesModel = visibleStoppedTilesModel;
            // Subscribing here ties the end of the task to the executor's Completed event. Each
            // instance adds its own handler, and nothing in this class removes it.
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
            // With no stored tile list there is nothing to show again, so the method returns
            // before touching any view.
            if (objects == null)
            {
                return;
            }

            foreach (ITileView item in objects)
            {
                ((TileView)item).transform.gameObject.SetActive(enable);
            }
        }

        public override void Execute()
        {
            // This reads the first win line, so GetWinLines must hold at least one entry when the
            // task runs.
            Debug.Log("Win Symbol is: " + _winDataProvider.GetWinLines()[0].SymbolID);
            // Both values come from string-keyed game-specific data and pass through
            // Convert.ToInt32. A missing key or a non-numeric value fails here, before the
            // animation starts.
            var freespins = Convert.ToInt32(freespinsDataProvider.GameSpecificValues[RevealingScatterValues.freespins.ToString()]);
            var multiplier = Convert.ToInt32(freespinsDataProvider.GameSpecificValues[RevealingScatterValues.multiplier.ToString()]);
            revealingScatterExecutor.Show_Anim();
        }
        //Private fields..
        private IDiamondRevealingScatterExecutorHugeWin revealingScatterExecutor;
        private IVisibleStoppedTilesModel visibleStoppedTilesModel;
        private IFreeSpinsModel freespinsDataProvider;
        private RevealingScatterVO revealingScatterVO;
        private WinDataProvider _winDataProvider;
        private List<ITileView> objects;
    }
}
