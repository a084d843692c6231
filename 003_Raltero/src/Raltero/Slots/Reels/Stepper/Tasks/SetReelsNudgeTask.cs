/*
 * Chooses a reel nudge only when the selected precog equals this configuration's nudgeId;
 * otherwise it completes without calling the executor. It takes, from each current win line, the
 * first win coordinate on a nudging reel. It then checks the visible stopped tiles directly below
 * (y-1) and above (y+1) for configured nudge symbols. The first coordinate with a matching
 * neighbour sets the direction; if none has one, the reset value is used. The chosen value is
 * truncated to int before it is sent to the executor.
 */
using System.Collections.Generic;
using Raltero.Slots.GameFeatures.Precog.Model;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Stepper.Data;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Tiles;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Reels.Stepper.Tasks
{
    [SPKTask("SetReelsNudge")]
    public class SetReelsNudgeTask : AbstractTask
    {
        private IPrecogModel _precogModel;
        private IReelsContainerStepperExecutor _reelsContainerStepperExecutor;
        private IWinDataProvider _winDataProvider;
        private Models.IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private NudgeConfiguration _nudgeConfiguration;
        /// <summary>
        /// Visible rows per reel, indexed by reel index, used to find the top row.
        /// </summary>
        private List<int> _numberOfTilesPerReel;

        public SetReelsNudgeTask(
            IPrecogModel precogModel,
            IReelsContainerStepperExecutor reelsContainerStepperExecutor,
            IWinDataProvider winDataProvider,
            Models.IVisibleStoppedTilesModel visibleStoppedTilesModel,
            NudgeConfiguration nudgeConfiguration,
            [Inject(Id = "NumberOfTilesPerReel")]
            List<int> numberOfTilesPerReel)
        {
            _precogModel = precogModel;
            _reelsContainerStepperExecutor = reelsContainerStepperExecutor;
            _winDataProvider = winDataProvider;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            _nudgeConfiguration = nudgeConfiguration;
            _numberOfTilesPerReel = numberOfTilesPerReel;
        }

        public override void Execute()
        {
            if (_precogModel.SelectedPrecog == _nudgeConfiguration.nudgeId)
            {
                List<WinSymbolInNudgeReelVO> winSymbols = GetWinSymbolsInNudgeReel();
                float nudgeValue = GetNudgeBasedOnWinSymbols(winSymbols);
                // The cast truncates toward zero, for example 1.7 becomes 1 and -1.7 becomes -1.
                _reelsContainerStepperExecutor.SetReelsNudge((int) nudgeValue);
            }

            Complete();
        }

        private List<WinSymbolInNudgeReelVO> GetWinSymbolsInNudgeReel()
        {
            List<WinSymbolInNudgeReelVO> winSymbols = new List<WinSymbolInNudgeReelVO>();
            // With no win lines the list stays empty and the nudge falls back to NudgeResetValue.
            if (_winDataProvider.GetWinLines() != null)
            {
                foreach (var winLine in _winDataProvider.GetWinLines())
                {
                    foreach (var coord in winLine.WinCoordinates)
                    {
                        // coord.x is taken as the reel index. The break keeps at most one entry
                        // per win line: the first of its coordinates that lies on a nudging reel.
                        if (_nudgeConfiguration.ReelsThatNudge.Contains((int) coord.x))
                        {
                            winSymbols.Add(new WinSymbolInNudgeReelVO(winLine.SymbolID, coord));
                            break;
                        }
                    }
                }
            }

            return winSymbols;
        }

        /// <summary>
        /// A nudge symbol below gives NudgeUpValue and one above gives NudgeDownValue. Both give a
        /// coin flip. Neither moves on to the next win symbol. Example: coord (2, 1) on a 3-row
        /// reel checks rows 0 and 2; a nudge symbol only in row 0 returns NudgeUpValue.
        /// </summary>
        private float GetNudgeBasedOnWinSymbols(List<WinSymbolInNudgeReelVO> winSymbols)
        {
            foreach (var winSymbol in winSymbols)
            {
                bool checkDown = false;
                bool checkUp = false;

                // Row 0 has nothing below it, so the downward check is skipped there.
                if (winSymbol.Coord.y > 0)
                {
                    ITileView symbolBelowCord = _visibleStoppedTilesModel.GetTileForCoord(
                        new Vector2(winSymbol.Coord.x, winSymbol.Coord.y - 1));
                    if (_nudgeConfiguration.SymbolsThatNudge.Contains(symbolBelowCord.SymbolId))
                    {
                        checkDown = true;
                    }
                }

                // The top row is height - 1, so that row has nothing above it.
                if (winSymbol.Coord.y < _numberOfTilesPerReel[(int) winSymbol.Coord.x] - 1)
                {
                    ITileView symbolAboveCoord = _visibleStoppedTilesModel.GetTileForCoord(
                        new Vector2(winSymbol.Coord.x, winSymbol.Coord.y + 1));
                    if (_nudgeConfiguration.SymbolsThatNudge.Contains(symbolAboveCoord.SymbolId))
                    {
                        checkUp = true;
                    }
                }

                if (checkDown && !checkUp)
                {
                    return _nudgeConfiguration.NudgeUpValue;
                }

                if (checkUp && !checkDown)
                {
                    return _nudgeConfiguration.NudgeDownValue;
                }

                if (checkUp && checkDown)
                {
                    // Random.value lies in [0, 1], so values up to 0.5 pick down and the rest pick
                    // up.
                    return UnityEngine.Random.value <= 0.5f
                        ? _nudgeConfiguration.NudgeDownValue
                        : _nudgeConfiguration.NudgeUpValue;
                }
            }

            // Reached when there are no win symbols or none has a matching neighbour.
            return _nudgeConfiguration.NudgeResetValue;
        }
    }

    /// <summary>
    /// Immutable pair of a win line's symbol ID and the win coordinate that lies on a nudging reel.
    /// </summary>
    internal class WinSymbolInNudgeReelVO
    {
        public string SymbolId { get; private set; }
        public Vector2 Coord { get; private set; }

        public WinSymbolInNudgeReelVO(string symbolId, Vector2 coord)
        {
            SymbolId = symbolId;
            Coord = coord;
        }
    }
}
