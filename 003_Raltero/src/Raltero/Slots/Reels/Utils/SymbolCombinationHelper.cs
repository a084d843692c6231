/*
 * Checks whether a symbol pattern matches the current stopped reels, along either any configured
 * payline or any calculated win line that covers every reel. SymbolCombinationParser splits the
 * pattern per reel, and each reel's entry lists accepted symbol ids plus three tokens. The * token
 * accepts anything, # accepts a non-blank symbol, and F$ needs every visible tile on the reel to
 * be non-blank. Symbols come from the visible stopped tiles model. Non-blank means the symbol's
 * value in the game symbol set is above zero.
 */
using Raltero.Slots.GameFeatures.Paytable;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Symbols;
using Zenject;

namespace Raltero.Slots.Reels.Utils
{
    public class SymbolCombinationHelper
    {
        IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        IPaylinesModel _paylinesModel;
        IWinDataProvider _winDataProvider;
        readonly GameSymbolsSet _gameSymbolsSet;

        /// <summary>
        /// The reel count, injected by the NumberOfReels binding id, which sets how many reels
        /// payline mode checks and how many reels a win line must cover.
        /// </summary>
        private readonly int _numberOfReels;

        public SymbolCombinationHelper(
            IVisibleStoppedTilesModel visibleStoppedTilesModel, IPaylinesModel paylinesModel,
            IWinDataProvider winDataProvider, GameSymbolsSet gameSymbolsSet,[Inject(Id = "NumberOfReels")] int numberOfReels)
        {
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            _paylinesModel = paylinesModel;
            _winDataProvider = winDataProvider;
            _gameSymbolsSet = gameSymbolsSet;
            _numberOfReels = numberOfReels;
        }

        /// <summary>
        /// Checks if a predefined symbol combination is present on paylines or a win (if isWin == true) in the current spin.
        /// </summary>
        /// <param name="symbolCombinations"></param>
        /// <param name="isWin">Should we search for calculated win lines or for paylines</param>
        /// <returns></returns>
        public bool HasSymbolCombinationOnReels(string symbolCombinations, bool isWin)
        {
            // A null or empty pattern always counts as matched.
            if (string.IsNullOrEmpty(symbolCombinations))
                return true;

            return isWin ? HasSymbolCombinationsOnWinLines(symbolCombinations) : 
                HasSymbolCombinationsOnPayLines(symbolCombinations);
        }

        private bool HasSymbolCombinationsOnPayLines(string symbolCombinations)
        {
            var reelCombinations = SymbolCombinationParser.GetCombinationsPerReel(symbolCombinations);
            // Payline mode indexes the parser output for every reel, so the pattern must give at
            // least _numberOfReels entries.
            string[][] reelArray = new string[_numberOfReels][];
            for(int i = 0; i < _numberOfReels; i++)
            {
                reelArray[i] = SymbolCombinationParser.GetSymbolsPerCombination(reelCombinations[i]);
            }
            
            foreach (var payline in _paylinesModel.Paylines)
            {
                bool lineIsTrue = true;

                for (int reelIndex = 0; reelIndex < _numberOfReels; reelIndex++)
                {
                    // A payline stores the row to check for each reel. For example, an entry of 2
                    // at reel 0 checks coordinate (0, 2).
                    int reelStopIndex = payline[reelIndex];

                    bool reelIsTrue = false;

                    // A reel passes if any one of its accepted entries matches. The line passes
                    // only if every reel passes, so the first failing reel ends that line.
                    foreach (var symbolId in reelArray[reelIndex])
                    {
                        if (IsFullStack(symbolId))
                        {
                            // The full-stack and non-blank tokens test the whole reel, not just
                            // the payline's row.
                            reelIsTrue = reelIsTrue || HasFullStackOnReel(reelIndex);
                        }
                        else if (IsWildcard(symbolId))
                        {
                            reelIsTrue = true;
                        }
                        else if (IsNonBlankWildcard(symbolId))
                        {
                            reelIsTrue = reelIsTrue || HasNonBlankSymbolOnReel(reelIndex);
                        }
                        else
                        {
                            reelIsTrue = reelIsTrue || IsSymbolOnCoord(symbolId, reelIndex, reelStopIndex);
                        }
                    }
                    
                    lineIsTrue = lineIsTrue && reelIsTrue;

                    if (!lineIsTrue)
                        break;
                }
                
                if (lineIsTrue)
                    return true;
            }
            
            return false;
        }
        
        private bool HasSymbolCombinationsOnWinLines(string symbolCombinations)
        {
            var reelCombinations = SymbolCombinationParser.GetCombinationsPerReel(symbolCombinations);
            
            // Win-line mode sizes the array from the parser output rather than from the reel
            // count.
            var reelArray = new string[reelCombinations.Length][];
            for (int i = 0; i < reelCombinations.Length; i++)
            {
                var symbolCombinationsArray = SymbolCombinationParser.GetSymbolsPerCombination(reelCombinations[i]);
                reelArray[i] = symbolCombinationsArray;
            }

            foreach (var winLineVo in _winDataProvider.GetWinLines())
            {
                // Win lines that miss any reel are skipped. For example, a line on reels 0 to 2
                // never matches in a 5-reel game.
                if (!AllReelsPartOfWinLine(winLineVo))
                    continue;

                bool lineIsTrue = true;
                // Every coordinate of the win line must match its reel's entry, where x is the
                // reel index and y the row. Here # checks only the symbol at that coordinate,
                // while F$ still checks the whole reel.
                foreach (var winCoordinate in winLineVo.WinCoordinates)
                {
                    bool symbolIsInCurrentWinLine = false;
                    var symbolOnReel = _visibleStoppedTilesModel.GetTileForCoord(winCoordinate).SymbolId;

                    if (System.Linq.Enumerable.Contains(reelArray[(int) winCoordinate.x], "*")) //regular reel contains wildcard
                    {
                        symbolIsInCurrentWinLine = true;
                    }
                    else if (System.Linq.Enumerable.Contains(reelArray[(int) winCoordinate.x], "#") && IsSymbolNotBlank(symbolOnReel)) //reel contains reel wildcard and symbol is not blank
                    {
                        symbolIsInCurrentWinLine = true;
                    }
                    else if (System.Linq.Enumerable.Contains(reelArray[(int) winCoordinate.x], "F$") && HasFullStackOnReel((int)winCoordinate.x)) //reel contains fullstack wildcard and symbol is fullstack
                    {
                        symbolIsInCurrentWinLine = true;
                    }
                    else if (System.Linq.Enumerable.Contains(reelArray[(int) winCoordinate.x], symbolOnReel)) //on this specific coordinate we have the desire symbol
                    {
                        symbolIsInCurrentWinLine = true;
                    }

                    lineIsTrue = lineIsTrue && symbolIsInCurrentWinLine;
                }

                if (lineIsTrue)
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsFullStack(string symbolId)
        {
            // F$, *, and # are reserved tokens in the pattern. Any other entry is compared as a
            // symbol id.
            return symbolId.Equals("F$");
        }

        private bool IsWildcard(string symbolId)
        {
            return symbolId.Equals("*");
        }
        
        private bool IsNonBlankWildcard(string symbolId)
        {
            return symbolId.Equals("#");
        }

        private bool IsSymbolOnCoord(string symbolId, int x, int y)
        {
            if (_visibleStoppedTilesModel.GetTileForCoord(new UnityEngine.Vector2(x, y)).SymbolId == symbolId)
            {
                return true;
            }

            return false;
        }
        
        private bool IsSymbolNotBlank(string symbolId)
        {
            // Non-blank means the symbol's mapped value is above zero, so values of zero or less
            // count as blank.
            return _gameSymbolsSet.SymbolsMap[symbolId].Value > 0;
        }
        
        private bool HasNonBlankSymbolOnReel(int reelIndex)
        {
            foreach (var tileView in _visibleStoppedTilesModel.GetTilesOnReel(reelIndex))
            {
                if (IsSymbolNotBlank(tileView.SymbolId))
                    return true;
            }
            
            return false;
        }
        
        private bool HasFullStackOnReel(int reelIndex)
        {
            // A reel counts as a full stack when none of its visible tiles is blank. A reel with
            // no tiles passes.
            foreach (var tileView in _visibleStoppedTilesModel.GetTilesOnReel(reelIndex))
            {
                if (!IsSymbolNotBlank(tileView.SymbolId))
                    return false;
            }

            return true;
        }

        private bool AllReelsPartOfWinLine(Services.SpinService.Data.WinLineVO winLineVo)
        {
            // For each reel index from 0 to the reel count minus 1, looks for at least one
            // coordinate with that x. Any reel without one fails the line.
            for (int i = 0; i < _numberOfReels; i++)
            {
                var reelInWinLine = false;
                foreach (var coordinateInWinLine in winLineVo.WinCoordinates)
                {
                    if ((int)coordinateInWinLine.x == i)
                    {
                        reelInWinLine = true;
                        break;
                    }
                }

                if (!reelInWinLine)
                    return false;
            }

            return true;
        }
    }
}
