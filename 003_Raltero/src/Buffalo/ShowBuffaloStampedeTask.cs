/*
 * Decides after a spin whether to play the buffalo stampede presentation. Execute gathers the
 * distinct grid cells of every "F" win line and works out a win-to-bet multiplier. If that
 * multiplier reaches the executor's StampedeThreshold, it starts the executor and waits for its
 * Completed event; otherwise the task completes at once. The threshold is filled in elsewhere from
 * init data.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Sequences;
using UnityEngine;

namespace Buffalo {
    [SPKTask("ShowBuffaloStampede")]
    public class ShowBuffaloStampedeTask : AbstractTask {
        private IBetModel _betModel;

        private IWinDataProvider _winDataProvider;
        private ISpinDataProvider _spinDataProvider;

        private IBuffaloStampedeExecutor _buffaloStampedeExecutor;

        public ShowBuffaloStampedeTask(IWinDataProvider winDataProvider, IBuffaloStampedeExecutor buffaloStampedeExecutor,
                                       IBetModel betModel) {
            _winDataProvider = winDataProvider;
            _betModel = betModel;
            _buffaloStampedeExecutor = buffaloStampedeExecutor;
        }

        public override void Execute() {
            var tiles = new List<Vector2>();
            double baseMultiplier = 0;
            // Each matching line overwrites baseMultiplier, so the comparison uses the last "F"
            // line's ratio; a win of 50 on a total bet of 10 gives 5. With no "F" lines it stays 0
            // and tiles stays empty.
            foreach (WinLineVO lineVO in _winDataProvider.GetWinLines().Where(x => x.SymbolID == "F")) {
                foreach (Vector2 winCoordinate in lineVO.WinCoordinates) {
                    // The same cell can appear on several lines; checking first keeps tiles
                    // distinct, so the buffalo count equals the number of distinct cells.
                    if (!tiles.Contains(winCoordinate)) {
                        tiles.Add(winCoordinate);
                    }
                }

                baseMultiplier = lineVO.WinValue / _betModel.CurrentTotalBet;
            }

            if (baseMultiplier >= _buffaloStampedeExecutor.StampedeThreshold) {
                _buffaloStampedeExecutor.Completed += OnStampedeCompleted;
                _buffaloStampedeExecutor.ShowBuffalos(tiles.Count);
            }
            else {
                Complete();
            }
        }

        private void OnStampedeCompleted() {
            // Unsubscribing first stops a later Completed event from calling Complete on this task
            // a second time.
            _buffaloStampedeExecutor.Completed -= OnStampedeCompleted;
            Complete();
        }
    }
}
