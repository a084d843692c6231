/*
 * Builds multiplier entries for the current spin by rebuilding the final symbol grid from the spin
 * provider's reel stops and the configured reel strips. GetMultipliers returns every grid position
 * whose symbol maps to a game symbol id, followed by the spin's substitutions.
 * GetWinningMultipliers keeps only substitution symbols that sit on a win line coordinate.
 * GetMultiplierAmount reads the total straight from the spin result. Init must be injected before
 * any of these are called, since every method reads the injected collaborators.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.MathModel.Pelvonia;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Symbols;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Features.Multiplier {
    public class High5MultiplierModel : GameFeatures.Multiplier.IMultiplierModel {
        private ISpinDataProvider spinDataProvider;

        private IFinalStopsGridModel finalStopsGridModel;

        private IHigh5SymbolsModel symbolsModel;

        private GameSymbolsSet gameSymbolsSet;

        private Reels.Models.IReelsReplacementModel reelsReplacementModel;

        private ISubstitutionModel _substitutionModel;

        private IHigh5InitConfigModel _initConfigModel;

        [Inject]
        public void Init(
            IFinalStopsGridModel finalStopsGridModel,
            IHigh5SymbolsModel symbolsModel,
            ISpinDataProvider spinDataProvider,
            GameSymbolsSet gameSymbolsSet,
            Reels.Models.IReelsReplacementModel reelsReplacementModel,
            ISubstitutionModel substitutionModel,
            IHigh5InitConfigModel initConfigModel) {
            this.finalStopsGridModel = finalStopsGridModel;
            this.symbolsModel = symbolsModel;
            this.spinDataProvider = spinDataProvider;
            this.gameSymbolsSet = gameSymbolsSet;
            this.reelsReplacementModel = reelsReplacementModel;
            this._substitutionModel = substitutionModel;
            this._initConfigModel = initConfigModel;
        }


        /// <summary>
        /// Retrieves total base game multiplier amount from spin data
        /// </summary>
        public int GetMultiplierAmount() {
            return spinDataProvider.CurrentSpinResult.Multiplier;
        }

        public List<GameFeatures.Multiplier.MultiplierVO> GetMultipliers() {
            int[] finalReelStops = spinDataProvider.GetReelStops();

            // The grid is rebuilt on each call rather than cached, so it follows whatever stops
            // the spin provider holds at that moment.
            var grid = finalStopsGridModel.GetFinalPositionGrid(new List<int>(finalReelStops), new List<int>(), _initConfigModel.GetReelStrips());
            var symbols = symbolsModel.GetSymbols(grid);

            var substitutions = _substitutionModel.GetSpinSubstitutions();

            var resultList = new List<GameFeatures.Multiplier.MultiplierVO>();
            for (int i = 0; i < symbols.Count; i++) {
                for (int j = 0; j < symbols[i].Count; j++) {
                    var symbolName = symbols[i][j].Name;
                    // Grid symbols whose map entry has no value produce no entry.
                    var gameSymbolId = gameSymbolsSet.SymbolsMap[symbolName];
                    if (gameSymbolId.HasValue) {
                        // The position is (outer index i, inner index j), the same axes that
                        // GetWinningMultipliers compares against win coordinates x and y.
                        resultList.Add(new GameFeatures.Multiplier.MultiplierVO(new Vector2(i, j), symbolName, gameSymbolId.Value));
                    }
                }
            }

            // Substitutions are appended after all grid entries, and a null list adds none. A
            // substitution may share a position with a grid entry, giving two entries for that
            // cell.
            if (substitutions != null) {
                foreach (var substitute in substitutions) {
                    resultList.Add(new GameFeatures.Multiplier.MultiplierVO(substitute.Coord, substitute.Name, substitute.Multiplier));
                }
            }

            return resultList;
        }

        public List<GameFeatures.Multiplier.MultiplierVO> GetWinningMultipliers() {
            var resultList = new List<GameFeatures.Multiplier.MultiplierVO>();

            int[] finalReelStops = spinDataProvider.GetReelStops();

            var grid = finalStopsGridModel.GetFinalPositionGrid(new List<int>(finalReelStops), new List<int>(), _initConfigModel.GetReelStrips());
            var symbols = symbolsModel.GetSymbols(grid);
            // Win lines come from the spin result, not from the rebuilt grid, so both must
            // describe the same spin for positions to line up.
            var winLines = spinDataProvider.CurrentSpinResult.WinData.WinLines;
            for (int i = 0; i < symbols.Count; i++) {
                for (int j = 0; j < symbols[i].Count; j++) {
                    var symbolName = symbols[i][j].Name;
                    if (reelsReplacementModel.IsSubstitutionSymbol(symbolName)) {
                        foreach (var winLine in winLines) {
                            foreach (var winCord in winLine.WinCoordinates) {
                                // Convert.ToInt32 rounds the float coordinate to the nearest
                                // integer, so 2.0f becomes 2. A cell lying on several win lines is
                                // added once per matching line: a cell on two lines yields two
                                // entries.
                                if (i == Convert.ToInt32(winCord.x) && j == Convert.ToInt32(winCord.y)) {
                                    var symbolId = gameSymbolsSet.SymbolsMap[symbolName];
                                    resultList.Add(new GameFeatures.Multiplier.MultiplierVO(winCord, symbolName, symbolId.Value));
                                }
                            }
                        }
                    }
                }
            }

            return resultList;
        }
    }
}
