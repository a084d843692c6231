/*
 * Turns reel stops and strips into a grid of visible symbol ids, rebuilds that grid after a
 * tumble, and finds the cells that form a win. The grid is a list of reels, each a list of symbol
 * ids by row. The reel-stop overloads build the grid with GetFinalPositionGrid, then walk the
 * reels left to right or right to left through one shared per-reel matcher. Payline wins instead
 * follow a configured row path. Wild and scatter checks compare symbol names from the symbols
 * model with names held in the config objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.GameFeatures.Paytable;
using Raltero.Slots.Pelvonia.WinPresentation.Features.WinLines;
using Raltero.Slots.MathModel.Pelvonia.VO;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.WinPresentation.Features.ScatterBucks;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.MathModel.Pelvonia
{
    
    public class FinalStopsGridModel : IFinalStopsGridModel
    {
        /// <summary>
        /// Zenject calls this after construction. scatterBucksConfigVO may be absent; when it is
        /// null, payline wins skip the scatter check and count only wilds and matching types.
        /// </summary>
        [Inject]
        public void Initialize(ITilesGridInfoModel tilesGridInfoModel, List<int> replacementsList,
            IPaylinesModel paylinesModel,
            IHigh5SymbolsModel high5SymbolsModel,High5WinlinesConfigVO high5WinlinesConfigVo, [InjectOptional] ScatterBucksConfigVO scatterBucksConfigVO = null)
        {
            this.tilesGridInfoModel = tilesGridInfoModel;
            // replacementsList holds the symbol ids that GetFinalPositionGrid swaps for the
            // per-reel replacement value.
            this.replacementsList = replacementsList;
            this.paylinesModel = paylinesModel;
            _high5SymbolsModel = high5SymbolsModel;
            _high5WinLineConfig = high5WinlinesConfigVo;
            _scatterBucksConfigVO = scatterBucksConfigVO;
        }

        /// <summary>
        /// Reel i shows GetReelTilesCount(i) symbols, read from reelStrips[i] starting at
        /// reelStops[i] and wrapping past the strip end. Example: a 10-symbol strip with stop 8 and
        /// 3 tiles reads indices 8, 9, 0. reelStrips needs at least as many strips as there are
        /// stops.
        /// </summary>
        public List<List<int>> GetFinalPositionGrid(List<int> reelStops, List<int> reelReplacements,
                                                                  List<List<int>> reelStrips)
        {
            var finalPositionGrid = new List<List<int>>();
            for (int i = 0; i < reelStops.Count; i++)
            {
                var reelDisplacement = reelStops[i];
                var reelStrip = reelStrips[i];

                var reelWindowList = new List<int>();
                
                for (int j = 0; j < tilesGridInfoModel.GetReelTilesCount(i); j++)
                {
                    var symbolId = reelStrip[(reelDisplacement + j) % reelStrip.Count];
                    // Replacement happens only when per-reel replacements were supplied. A listed
                    // id on reel i becomes reelReplacements[i], so that list needs an entry for
                    // every reel where a listed id can show.
                    if (reelReplacements != null && reelReplacements.Count > 0 && 
                        replacementsList.Exists(replacementId => replacementId == symbolId))
                    {
                        symbolId = reelReplacements[i];
                    }

                    reelWindowList.Add(symbolId);
                }

                finalPositionGrid.Add(reelWindowList);
            }

            return finalPositionGrid;
        }
        

        /// <summary>
        /// Cells in previousWinCoords (x = reel, y = row) are dropped. The remaining cells keep
        /// their order and move to higher row indices, and the first k symbols of newGrid[x] fill
        /// the top, where k is the number of wins on that reel. Example: reel [A,B,C,D] with wins
        /// at rows 1 and 3 and new symbols [X,Y,...] becomes [X,Y,A,C].
        /// </summary>
        public List<List<int>> GetTumblingFinalPositionGrid(List<List<int>> newGrid, List<List<int>> previousGrid,
                                                                     List<Vector2> previousWinCoords)
        {
            var tumbledFinalPositionGrid = new List<List<int>>();

            for (int x = 0; x < previousGrid.Count; x++)
            {
                var winsOnReel = previousWinCoords.Where(coord => coord.x == x).Select(coordX => (int) coordX.y);
                var reelWindow = previousGrid[x].Where((y, index) => !winsOnReel.Contains(index)).ToList();

                // Inserting at position 0 from the last index back to 0 keeps the new symbols in
                // their newGrid[x] order.
                for (var i = winsOnReel.Count() - 1; i >= 0; i--)
                {
                    reelWindow.Insert(0, newGrid[x][i]);
                }

                tumbledFinalPositionGrid.Add(reelWindow);
            }

            return tumbledFinalPositionGrid;
        }

        public Vector2[] GetWinningCoordinatesForReelStops(List<int> reelStops, int symbol, int ofAKindCount,
                                                            bool rightToLeft, List<int> reelReplacements,
                                                            List<List<int>> reelStrips, bool bonus, List<int> multiplierSymbols = null)
        {
            var finalPositionGrid = GetFinalPositionGrid(reelStops, reelReplacements, reelStrips);
            return DoWinningCoordinates(finalPositionGrid, symbol, ofAKindCount, rightToLeft, multiplierSymbols,bonus);
        }

        public Vector2[] GetWinningCoordinatesForReelStops(List<List<int>> finalPositionGrid, int symbol,
            int ofAKindCount, bool rightToLeft, bool bonus, List<int> multiplierSymbols = null)
        {
            return DoWinningCoordinates(finalPositionGrid, symbol, ofAKindCount, rightToLeft, multiplierSymbols,bonus);
        }

        /// <summary>
        /// Starting at reel 0, follows payline paylineId, whose entry i gives the row on reel i. It
        /// counts the leading cells that are wild, are a scatter bucks symbol or have the requested
        /// basic type, and the first other cell ends the run. Example: a path [1,0,2,...] that
        /// matches on reels 0 and 1 only returns (0,1) and (1,0).
        /// </summary>
        public Vector2[] GetWinningCoordinatesForPayline(List<List<int>> finalPositionGrid, int payLineSymbolType,
            int ofAKindCount, bool rightToLeft, int paylineId, bool bonus)
        {

            int[] winGrid = paylinesModel.Paylines[paylineId];
            int numberOfVectors = 0;
            for (int i = 0; i < winGrid.Length; i++)
            {
                int row = winGrid[i];
                int symbolId = finalPositionGrid[i][row];
                var symbol = _high5SymbolsModel.GetSymbolForId(symbolId);
                int basicType = symbol.BasicType;
                string symbolName = symbol.Name;
                // In free games either wild name counts, while the base game accepts only the
                // base-game wild. A symbol with an empty or null name is never wild.
                bool isWild = !string.IsNullOrEmpty(symbolName) &&
                              (
                                  bonus ? (_high5WinLineConfig.wildSymbolIdFreegames == symbolName || _high5WinLineConfig.wildSymbolIdBasegame == symbolName) 
                                      : _high5WinLineConfig.wildSymbolIdBasegame == symbolName
                              );
                
                bool isScatterBucks = false;
                if(_scatterBucksConfigVO != null)
                {
                    isScatterBucks = !string.IsNullOrEmpty(symbolName) &&
                                  (
                                      bonus ? (_scatterBucksConfigVO.sbSymbolIdFreegames == symbolName ||
                                               _scatterBucksConfigVO.sbSymbolIdBasegame == symbolName)
                                          : _scatterBucksConfigVO.sbSymbolIdBasegame == symbolName
                                  );
                }


                if (!(isWild || (basicType == payLineSymbolType) || isScatterBucks))
                {
                    break;
                }

                numberOfVectors++;
            }

            var toReturn = new List<Vector2>();
            for (int x = 0; x < numberOfVectors; x++)
            {
                toReturn.Add(new Vector2(x, winGrid[x]));
            }

            return toReturn.ToArray();
        }

        /// <summary>
        /// Both walk directions share GetWinningCoordinates and stop once ofAKindCount reaches
        /// zero.
        /// </summary>
        Vector2[] DoWinningCoordinates(List<List<int>> finalPositionGrid, int symbol, int ofAKindCount, bool rightToLeft, List<int> multiplierSymbols,bool bonus)
        {
            if (rightToLeft)
            {
                return GetWinningCoordsRightToLeft(finalPositionGrid, ofAKindCount, symbol, multiplierSymbols, bonus);
            }

            return GetWinningCoordsLeftToRight(finalPositionGrid, ofAKindCount, symbol, multiplierSymbols, bonus);
        }

        private Vector2[] GetWinningCoordsRightToLeft(List<List<int>> finalPositionGrid, int ofAKindCount, int symbol,
            List<int> multiplierSymbols, bool bonus)
        {
            List<Vector2> winCoords = new List<Vector2>();
            for (int i = finalPositionGrid.Count - 1; i >= 0; i--)
            {
                ofAKindCount = GetWinningCoordinates(finalPositionGrid, ofAKindCount, symbol, multiplierSymbols, i,
                    ref winCoords,bonus);
                if (ofAKindCount == 0)
                    break;
            }

            return winCoords.ToArray();
        }

        private Vector2[] GetWinningCoordsLeftToRight(List<List<int>> finalPositionGrid, int ofAKindCount, int symbol,
            List<int> multiplierSymbols, bool bonus)
        {
            List<Vector2> winCoords = new List<Vector2>();
            for (int i = 0; i < finalPositionGrid.Count; i++)
            {
                ofAKindCount = GetWinningCoordinates(finalPositionGrid, ofAKindCount, symbol, multiplierSymbols, i, ref winCoords,bonus);
                if (ofAKindCount == 0)
                {
                    break;
                }
            }

            return winCoords.ToArray();
        }

        /// <summary>
        /// Adds every matching cell on reel i to winCoords: the target id, any multiplier symbol
        /// id, or a wild. It returns ofAKindCount minus one if the reel had a match, otherwise the
        /// value unchanged. Several matches on one reel cost a single count, and a reel with no
        /// match does not end the walk. Example: a count of 3 with matches on reels 0, 2 and 3 goes
        /// 2, 2, 1, 0.
        /// </summary>
        int GetWinningCoordinates(List<List<int>> finalPositionGrid, int ofAKindCount, int symbol, List<int> multiplierSymbols,
            int i, 
            ref List<Vector2> winCoords, bool bonus)
        {
            var wildTriggered = false;
            for (int j = 0; j < finalPositionGrid[i].Count; j++)
            {
                int symbolId = finalPositionGrid[i][j];
                string symbolName = _high5SymbolsModel.GetSymbolForId(symbolId).Name;

                // Unlike the payline check, a free-games wild here needs both wild names to be
                // configured. In the base game the base-game wild name must be non-empty.
                bool isWild = !string.IsNullOrEmpty(symbolName) &&
                              (bonus ? (!string.IsNullOrEmpty(_high5WinLineConfig.wildSymbolIdBasegame) && !string.IsNullOrEmpty(_high5WinLineConfig.wildSymbolIdFreegames) &&
                                       (_high5WinLineConfig.wildSymbolIdFreegames == symbolName || _high5WinLineConfig.wildSymbolIdBasegame == symbolName))
                                : (!string.IsNullOrEmpty(_high5WinLineConfig.wildSymbolIdBasegame) && _high5WinLineConfig.wildSymbolIdBasegame == symbolName));
                if ((symbolId == symbol || (multiplierSymbols != null && multiplierSymbols.Contains(symbolId)) || isWild))
                {
                    winCoords.Add(new Vector2(i, j));
                    wildTriggered = true;
                }
            }

            if (!wildTriggered)
            {
                return ofAKindCount;
            }

            return --ofAKindCount;
        }
        private Raltero.Slots.Reels.Models.ITilesGridInfoModel tilesGridInfoModel;
        private List<int> replacementsList;
        private IPaylinesModel paylinesModel;

        private IHigh5SymbolsModel _high5SymbolsModel;
        private High5WinlinesConfigVO _high5WinLineConfig;
        private IFreeSpinsModel _freeSpinsModel;
        private ScatterBucksConfigVO _scatterBucksConfigVO;
    }
}
