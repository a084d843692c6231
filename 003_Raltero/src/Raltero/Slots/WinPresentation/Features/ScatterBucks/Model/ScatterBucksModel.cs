/*
 * Answers Scatter Bucks questions by re-reading the current High5 spin record on every call, with
 * nothing cached between calls. Outcomes of type ScatterBucksOutcome describe landed scatter bucks
 * by reel, row, credits and spins; outcomes of type ScatterBucksDisplayOutcome give a display
 * value and a symbol for a list of affected reels. Public queries turn these into value lists,
 * coordinates, a summed win and a symbol name, while the symbol-id queries pick base-game or
 * free-games ids from the record's bonus flag. After Init, each tile creation runs UpdateView,
 * which writes the matching amount onto that tile's Scatter Bucks label.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Pelvonia.WinPresentation.Features.WinLines;
using Raltero.Slots.MathModel.Pelvonia;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Parsers;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Data;
using UnityEngine;


namespace Raltero.Slots.WinPresentation.Features.ScatterBucks.Model
{
    public class ScatterBucksModel : IScatterBucksModel
    {
        private readonly IHigh5SpinResult _spinResult;
        private readonly IHigh5SymbolsModel _high5SymbolsModel;

        private readonly ScatterBucksConfigVO _scatterBucksConfigVO;
        private readonly High5WinlinesConfigVO _winlinesConfigVO;
        private readonly IReelsGridStateModel _gridStateModel;

        public ScatterBucksModel(IHigh5SpinResult spinResult, IHigh5SymbolsModel high5SymbolsModel,
            ScatterBucksConfigVO scatterBucksConfigVO, High5WinlinesConfigVO winlinesConfigVO, IReelsGridStateModel gridStateModel)
        {
            _spinResult = spinResult;
            _high5SymbolsModel = high5SymbolsModel;
            _scatterBucksConfigVO = scatterBucksConfigVO;
            _winlinesConfigVO = winlinesConfigVO;
            _gridStateModel = gridStateModel;
        }
        
        /// <summary>
        /// UpdateView only runs once this subscription is made; the query methods do not depend on
        /// it.
        /// </summary>
        public void Init()
        {
            _gridStateModel.AddOnTileCreatedEvent(UpdateView);
        }

        /// <summary>
        /// With no current record the base-game id is used, so before any spin only
        /// sbSymbolIdBasegame counts; on a bonus record only the free-games id does.
        /// </summary>
        public bool IsScatterBucks(string symbolId)
        {
            SpinRecord highRecord = _spinResult.GetCurrentHigh5SpinRecord();
            if (highRecord == null)
            {
                return symbolId == _scatterBucksConfigVO.sbSymbolIdBasegame;
            }

            return highRecord.bonus
                ? symbolId == _scatterBucksConfigVO.sbSymbolIdFreegames
                : symbolId == _scatterBucksConfigVO.sbSymbolIdBasegame;
        }

        // strategy #1: iterate over all ScatterBucksDisplayOutcome for the reelIndex kind of symbol and if displayValue == 0 we replace it with WILD 
        public string GetScatterBucksSymbolId(string symbolId, int reelIndex)
        {
            SpinRecord highRecord = _spinResult.GetCurrentHigh5SpinRecord();
            // Without a record only the base-game SB id is replaced, always by the base-game wild;
            // every other id passes through unchanged.
            if (highRecord == null)
            {
                if (symbolId == _scatterBucksConfigVO.sbSymbolIdBasegame)
                {
                    return _winlinesConfigVO.wildSymbolIdBasegame;
                }
                return symbolId;
            }

            List<SpinOutcome> outcomes = _spinResult.GetCurrentHigh5SpinRecord().outcomes;
            // The first display outcome whose affectedReels contains reelIndex decides the result;
            // e.g. displayValue 0 on a bonus record yields wildSymbolIdFreegames, while
            // displayValue 25 keeps symbolId.
            for (int i = 0; i < outcomes.Count; i++)
            {
                SpinOutcome outcome = outcomes[i];
                if (outcome.type == "ScatterBucksDisplayOutcome")
                {
                    List<int> affectedReels = outcome.affectedReels;
                    for (int j = 0; j < affectedReels.Count; j++)
                    {
                        if (affectedReels[j] == reelIndex)
                        {
                            // replace symbol with wild
                            if (outcome.displayValue == 0)
                            {
                                return highRecord.bonus ? _winlinesConfigVO.wildSymbolIdFreegames : _winlinesConfigVO.wildSymbolIdBasegame;
                            }
                            // do not replace SB symbol with Wild
                            return symbolId;
                        }
                    }
                }

                Raltero.Slots.Logging.Log.ERROR($"Strange. We have found SB symbol '{symbolId}' at reel={reelIndex}, but there is no 'Outcome' for it");
            }

            // Reached when no display outcome lists reelIndex; the id is then returned as given.
            return symbolId;
        }

        /// <summary>
        /// Returns a new list on each call, one entry per ScatterBucksOutcome in record order; with
        /// no record or no such outcomes it is empty rather than null.
        /// </summary>
        public List<ScatterBuckVO> GetScatterBucks()
        {
            List<ScatterBuckVO> result = new List<ScatterBuckVO>();
            SpinRecord record = _spinResult.GetCurrentHigh5SpinRecord();
            if (record != null)
            {
                foreach (SpinOutcome outcome in record.outcomes)
                {
                    if (outcome.type == "ScatterBucksOutcome")
                    {
                        result.Add(new ScatterBuckVO(
                            outcome.reel,
                            outcome.row,
                            outcome.creditsValue,
                            outcome.spinsValue));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the whole list just to test whether it has any entry.
        /// </summary>
        public bool HasScatterBucks()
        {
            return GetScatterBucks().Count > 0;
        }

        /// <summary>
        /// Each scatter buck becomes (Reel, Row), reel in x and row in y, in the same order as
        /// GetScatterBucks.
        /// </summary>
        public Vector2[] GetScatterBucksCoordinates()
        {
            var sbs = GetScatterBucks();
            var result = new Vector2[sbs.Count];
            for (int i = 0; i < sbs.Count; i++)
            {
                ScatterBuckVO sb = sbs[i];
                result[i] = new Vector2(sb.Reel, sb.Row);
            }
            return result;
        }

        /// <summary>
        /// Only the first display outcome's symbol id is looked up; the result is an empty string
        /// when there are no display outcomes, which also covers a missing record.
        /// </summary>
        public string GetScatterBucksSymbolName()
        {
            var list = GetScatterBucksDisplay();
            if (list.Count == 0)
            {
                return string.Empty;
            }

            int symbolId = list[0].Symbol;
            return _high5SymbolsModel.GetSymbolForId(symbolId).Name;
        }

        /// <summary>
        /// Sums CreditsValue over all scatter bucks, e.g. 50 and 200 give 250, and 0 when there are
        /// none.
        /// </summary>
        public long GetScatterBucksTotalWin()
        {
            return GetScatterBucks().Sum(x => x.CreditsValue);
        }

        /// <summary>
        /// Tiles that are not a TileView, or that lack a ReelSymbolScatterBucksInfo component, are
        /// left untouched.
        /// </summary>
        private void UpdateView(int reelIndex, ITileView tile)
        {
            TileView ourTile = tile as TileView;
            if (ourTile == null)
            {
                return;
            }

            ReelSymbolScatterBucksInfo reelSymbolInfo = ourTile.GetComponent<ReelSymbolScatterBucksInfo>();
            if (reelSymbolInfo == null)
            {
                return;
            }

            long displayValue = GetDisplayValue(reelIndex, tile);
            // coinFormat comes from the config; SetDisplayValue leaves the text blank for 0, which
            // GetDisplayValue returns when nothing matches.
            reelSymbolInfo.SetDisplayValue(displayValue, _scatterBucksConfigVO.coinFormat);
        }

        private long GetDisplayValue(int reelIndex, ITileView tile)
        {            
            SpinRecord record = _spinResult.GetCurrentHigh5SpinRecord();
            var sbStopIndex = record.stops[reelIndex];
            // Turns the tile's strip index into a visible row by subtracting the reel's stop; e.g.
            // stop 12 and tile index 14 give row 2, and a row outside 0 to ReelTileCount - 1 skips
            // the credit search.
            int row = tile.Index - sbStopIndex;

            List<SpinOutcome> outcomes = record.outcomes;
            if (0 <= row && row < tile.ReelTileCount)
            {
                for (int i = 0; i < outcomes.Count; i++)
                {
                    SpinOutcome outcome = outcomes[i];
                    // A credit value for this exact reel and row wins over any display value.
                    if (outcome.type == "ScatterBucksOutcome" && outcome.reel == reelIndex && outcome.row == row)
                    {
                        // we have some possitive value on this tile, no need to search for Display value
                        return outcome.creditsValue;
                    }
                }

                Raltero.Slots.Logging.Log.ERROR($"Strange. We don't have SB's 'CreditsValue' for reel={reelIndex}");
            }

            // Fallback for tiles outside the visible rows or without a credit outcome: the display
            // value of the first display outcome listing this reel.
            for (int i = 0; i < outcomes.Count; i++)
            {
                SpinOutcome outcome = outcomes[i];
                if (outcome.type == "ScatterBucksDisplayOutcome")
                {
                    List<int> affectedReels = outcome.affectedReels;
                    for (int j = 0; j < affectedReels.Count; j++)
                    {
                        if (affectedReels[j] == reelIndex)
                        {
                            return outcome.displayValue;
                        }
                    }
                }
            }

            Raltero.Slots.Logging.Log.ERROR($"Strange. We don't have SB's 'DisplayValue' for reel={reelIndex}");
            return 0;
        }

        /// <summary>
        /// Same pattern as GetScatterBucks but for display outcomes; AffectedReels holds the
        /// outcome's own list reference.
        /// </summary>
        private List<ScatterBuckDisplayVO> GetScatterBucksDisplay()
        {
            var result = new List<ScatterBuckDisplayVO>();
            SpinRecord record = _spinResult.GetCurrentHigh5SpinRecord();
            if (record != null)
            {
                foreach (SpinOutcome outcome in record.outcomes)
                {
                    if (outcome.type == "ScatterBucksDisplayOutcome")
                    {
                        result.Add(new ScatterBuckDisplayVO(
                            outcome.affectedReels,
                            outcome.displayValue,
                            outcome.symbol,
                            outcome.creditsValue,
                            outcome.spinsValue));
                    }
                }
            }

            return result;            
        }
    }

    /// <summary>
    /// Read-only view of one display outcome; the readonly field stops reassignment of
    /// AffectedReels, but the list it refers to is shared with the outcome.
    /// </summary>
    public class ScatterBuckDisplayVO
    {
        public readonly List<int> AffectedReels;
        public readonly long DisplayValue;

        public readonly int Symbol;
        public readonly long CreditsValue;
        public readonly long SpinsValue;

        public ScatterBuckDisplayVO(List<int> outcomeAffectedReels, long outcomeDisplayValue, int outcomeSymbol,
            long outcomeCreditsValue, long outcomeSpinsValue)
        {
            AffectedReels = outcomeAffectedReels;
            DisplayValue = outcomeDisplayValue;

            Symbol = outcomeSymbol;
            CreditsValue = outcomeCreditsValue;
            SpinsValue = outcomeSpinsValue;
        }
    }
    
    /// <summary>
    /// One landed scatter buck: its grid position plus the credits and spins it carries, as read
    /// from its outcome.
    /// </summary>
    public class ScatterBuckVO
    {
        public readonly int Reel;
        public readonly int Row; 
        public readonly long CreditsValue;
        public readonly long SpinsValue;
        
        public ScatterBuckVO(int outcomeReel, int outcomeRow, long outcomeCreditsValue, long outcomeSpinsValue)
        {
            Reel = outcomeReel;
            Row = outcomeRow;
            CreditsValue = outcomeCreditsValue;
            SpinsValue = outcomeSpinsValue;
        }
    }
}
