/*
 * Rewrites every reel strip so the three rows around each reel's stop hold the spin result's
 * symbols and every other position gets a random filler symbol. For each reel it works out the row
 * above the stop, the stop itself and the row below, then walks the whole strip.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Symbols;
using Raltero.Slots.Utils;
using JetBrains.Annotations;
using UnityEngine;

namespace JackpotParty
{
    [SPKTask("ResetReelsGridWithSpinDataTask")]
    public class ResetReelsGridWithSpinDataTask : AbstractTask
    {
        private readonly IReelsModel _reelsModel;
        private readonly ISpinDataProvider _spinDataProvider;
        private readonly GameSymbolsSet _gameSymbolsSet;

        /// <summary>
        /// Filler pool of symbols one tile high, excluding id W, built once in the constructor.
        /// </summary>
        private readonly List<GameSymbolId> _symbolsWithOneTileHeight;

        public ResetReelsGridWithSpinDataTask(IReelsModel reelsModel, 
                                              ISpinDataProvider spinDataProvider,
                                              GameSymbolsSet symbolsSet)
        {
            _reelsModel = reelsModel;
            _spinDataProvider = spinDataProvider;
            _gameSymbolsSet = symbolsSet;

            _symbolsWithOneTileHeight = symbolsSet.Symbols.Select(x => x).Where(x => x.TileHeight == 1 && x.Id != "W").ToList();
        }

        public override void Execute()
        {
            var reelStops = _spinDataProvider.GetReelStops();
            var reelGridSymbols = _spinDataProvider.GetReelGridSymbols();

            for (var reelIndex = 0; reelIndex < _reelsModel.GetNumberOfReels(); reelIndex++)
            {
                List<int> gridSymbolIndexes = new List<int>(3);
                // Rows above and below wrap around: stop 0 takes the strip's last index, a stop at
                // the strip's end takes 0.
                gridSymbolIndexes.Add((reelStops[reelIndex] > 0) ? reelStops[reelIndex] - 1 : _reelsModel.GetNumberOfSymbolsOnReel(reelIndex) - 1);
                gridSymbolIndexes.Add(reelStops[reelIndex]);
                gridSymbolIndexes.Add((reelStops[reelIndex] < _reelsModel.GetNumberOfSymbolsOnReel(reelIndex) - 1) ? reelStops[reelIndex] + 1 : 0);

                for (int index = 0; index < _reelsModel.GetNumberOfSymbolsOnReel(reelIndex); index++)
                {
                    // The position in gridSymbolIndexes picks the grid row: 0 is above the stop, 1
                    // is the stop and 2 is below. For example, a 20-symbol strip stopped at 0
                    // gives [19, 0, 1], so strip index 19 gets the reel's first grid symbol.
                    if (gridSymbolIndexes.Contains(index))
                    {
                        var symbolId = reelGridSymbols[reelIndex][gridSymbolIndexes.IndexOf(index)];
                        // A null grid symbol leaves the strip's current symbol in place.
                        if (symbolId != null)
                            _reelsModel.ReplaceSymbolInReel(reelIndex, index, symbolId);
                    }
                    else
                    {
                        // UnityEngine's int Random.Range excludes its upper bound, so every filler
                        // in the pool can be picked and none lies past the end.
                        _reelsModel.ReplaceSymbolInReel(reelIndex, index, _symbolsWithOneTileHeight[Random.Range(0, _symbolsWithOneTileHeight.Count)].Id);
                    }
                }
            }

            Complete();
        }
    }
}
