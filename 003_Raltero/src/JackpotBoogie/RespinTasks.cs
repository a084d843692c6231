/*
 * Sequence tasks for the respin feature that share one RespinCurrentStepConfig.
 * OverrideStopPositionTask shifts the chosen reel's stop in the spin result by the land offset in
 * a given direction. PlayNudgeReelAnimationTask slides that reel's tile views by the same number
 * of symbol spacings over ticker updates, then registers the visible tiles.
 * OverrideDefaultStopPositionTask writes fixed stops, and ResetRespinConfigTask clears the shared
 * state. Each task ends by calling Complete, the nudge only after its tiles arrive.
 */
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Sequences;
using Raltero.Slots.Animation;
using Raltero.Slots.Tiles;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace JackpotBoogie
{
    [Raltero.Slots.GameStates.SerializableConfig.SPKTask("PlayNudgeReelAnimation")]
    public class PlayNudgeReelAnimationTask : AbstractTask
    {
        private RespinCurrentStepConfig _respinCurrentStepConfig;
        private IReelsContainerPM _reelsContainerPM;
        private ITicker _ticker;
        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;

        private List<ITileView> _tiles;
        private float _duration;
        private float _targetPosition;
        private float _nudgeDistance;

        [Inject]
        public void Init(RespinCurrentStepConfig respinCurrentStepConfig, IReelsContainerPM reelsContainerPM, ITicker ticker, IVisibleStoppedTilesModel visibleStoppedTilesModel)
        {
            _respinCurrentStepConfig = respinCurrentStepConfig;
            _reelsContainerPM = reelsContainerPM;
            _ticker = ticker;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
        }

        /// <summary>
        /// Goes straight to Complete when there is no stack, no offset or an offset of 0, so a
        /// sequence never waits on it in those cases.
        /// </summary>
        public override void Execute()
        {
            if (_respinCurrentStepConfig.currentRespinStack.HasValue && _respinCurrentStepConfig.currentRespinLandOffset.HasValue && _respinCurrentStepConfig.currentRespinLandOffset.Value != 0)
            {
                NudgeTiles();
            }
            else
            {
                Complete();
            }
        }

        private void NudgeTiles()
        {
            // The tile list of the reel at index currentRespinStack; it needs two tiles for the
            // spacing below and three for the registration at the end.
            _tiles = _reelsContainerPM.GetCurrentTilesInReels()[_respinCurrentStepConfig.currentRespinStack.Value];
            _duration = _respinCurrentStepConfig.currentRespinLandOffset.Value;

            // Runs before the spacing is measured, since it can change which tiles sit at indexes
            // 0 and 1.
            RepositionTopTileIfNeeded();
            
            foreach (var tile in _tiles)
            {
                Debug.Log($"position: {tile.Position}, index: {tile.Index}, symbolID: {tile.SymbolId}");
            }

            // Positions are adjusted by each tile's extra height, HeightMultiplier minus 1, so a
            // tile at 3 with height 3 counts as 1; positions 0 and 1 with height 1 give a spacing
            // of 1, and an offset of 2 then gives a nudge of 2.
            var tile0Pos = _tiles[0].Position - (_tiles[0].Info.HeightMultiplier - 1);
            var tile1Pos = _tiles[1].Position - (_tiles[1].Info.HeightMultiplier - 1);
            _targetPosition = _tiles[0].Position + Mathf.Abs(tile0Pos - tile1Pos) * _respinCurrentStepConfig.currentRespinLandOffset.Value;
            
            // Total distance every tile travels; it is negative when the offset is negative.
            _nudgeDistance = Mathf.Abs(tile0Pos - tile1Pos) * _respinCurrentStepConfig.currentRespinLandOffset.Value;
            Debug.Log($"tile0Pos: {tile0Pos}");
            Debug.Log($"tile1Pos: {tile1Pos}");
            Debug.Log($"offset: {_respinCurrentStepConfig.currentRespinLandOffset.Value}");
            Debug.Log($"Target position: {_targetPosition}");

            // Movement is driven by ticker events from here on, and the task stays incomplete
            // until OnSecondsTicked unsubscribes.
            _ticker.SecondsTicked += OnSecondsTicked;
        }

        private void OnSecondsTicked(float deltaTime)
        {
            // Tiles advance one position unit per second of ticker time.
            MoveTiles(deltaTime);

            _nudgeDistance -= deltaTime;
            if (_nudgeDistance <= 0f)
            {
                // The negative remainder pulls the tiles back by the overshoot, so their net
                // travel equals _nudgeDistance exactly; for example, 0.05 left and a 0.1 tick move
                // 0.1 and then -0.05.
                MoveTiles(_nudgeDistance);
                // Unsubscribing before Complete keeps later ticks from moving the tiles.
                _ticker.SecondsTicked -= OnSecondsTicked;
                RegisterVisibleTilesIfNeeded();
                Complete();
            }
        }

        private void MoveTiles(float deltaDistance)
        {
            foreach (var tile in _tiles)
            {
                tile.Position += deltaDistance;
            }
        }

        private void RepositionTopTileIfNeeded()
        {
            // Applies only to a nudge of more than one position, and only when the last tile in
            // the list has height 1.
            if (_respinCurrentStepConfig.currentRespinLandOffset.Value > 1)
            {
                if (_tiles[_tiles.Count - 1].Info.HeightMultiplier == 1)
                {
                    // The tile at index 0 is placed one position unit less than the last tile and
                    // moved to the end of the list.
                    ITileView bottomSymbol = _tiles[0];
                    bottomSymbol.Position = _tiles[_tiles.Count - 1].Position - 1;
                    _tiles.Remove(bottomSymbol);
                    _tiles.Add(bottomSymbol);
                }
            }
        }

        private void RegisterVisibleTilesIfNeeded()
        {
            if (_respinCurrentStepConfig.currentRespinLandOffset.Value != 0)
            {
                // The last three tiles in list order are registered as the reel's stopped visible
                // tiles.
                _visibleStoppedTilesModel.RegisterReelInStopPosition(_respinCurrentStepConfig.currentRespinStack.Value, _tiles.GetRange(_tiles.Count - 3, 3).ToArray());
            }
        }
    }
    
    [Raltero.Slots.GameStates.SerializableConfig.SPKTask("OverrideStopPosition", Description = "Sets new stop position to play nudge animation")]
    [Raltero.Slots.GameStates.SerializableConfig.SPKParameter("Direction", typeof(int))]

    public class OverrideStopPositionTask : AbstractTask
    {
        private ISpinDataProvider _spinDataProvider;
        private RespinCurrentStepConfig _respinCurrentStepConfig;
        private IReelsModel _reelsModel;
        private int _direction;
        
        public OverrideStopPositionTask(
            int direction,
            ISpinDataProvider spinDataProvider,
            RespinCurrentStepConfig respinCurrentStepConfig,
            IReelsModel reelsModel)
        {
            _direction = direction;
            _spinDataProvider = spinDataProvider;
            _respinCurrentStepConfig = respinCurrentStepConfig;
            _reelsModel = reelsModel;
        }

        public override void Execute()
        {
            // Does nothing but Complete when the stack or the offset is unset.
            if (_respinCurrentStepConfig.currentRespinStack.HasValue && _respinCurrentStepConfig.currentRespinLandOffset.HasValue)
            {
                int reelIndex = _respinCurrentStepConfig.currentRespinStack.Value;
                
                // if down direction then increase. if up direction then decrease
                int currentStopPosition = _spinDataProvider.GetReelStops()[reelIndex] + (_direction * _respinCurrentStepConfig.currentRespinLandOffset.Value);
                
                // Example with 20 symbols: stop 1 moved by -3 gives -2, which wraps to 18.
                if (currentStopPosition < 0) // reeel crossed upper symbol
                {
                    // position where lower symbol is on reel
                    currentStopPosition = _reelsModel.GetNumberOfSymbolsOnReel(reelIndex) - Mathf.Abs(currentStopPosition);
                }
                else if (currentStopPosition > _reelsModel.GetNumberOfSymbolsOnReel(reelIndex) - 1) // reel crossed lower symbol
                {
                    // Example with 20 symbols: stop 19 moved by 2 gives 21, which wraps to 1; one
                    // wrap brings any shift up to the reel length back into range.
                    currentStopPosition -= _reelsModel.GetNumberOfSymbolsOnReel(reelIndex);
                }
                
                // Writes the wrapped stop into the current spin result for that reel index.
                _spinDataProvider.CurrentSpinResult.OverrideReelStop((uint)reelIndex, currentStopPosition);
            }

            Complete();
        }
    }
    
    [Raltero.Slots.GameStates.SerializableConfig.SPKTask("OverrideDefaultStopPosition", Description = "Sets new stop position")]
    [Raltero.Slots.GameStates.SerializableConfig.SPKParameter("Stop positions", typeof(string))]
    public class OverrideDefaultStopPositionTask : AbstractTask
    {
        private ISpinDataProvider _spinDataProvider;
        private IReelsModel _reelsModel;
        private List<int> _stops;
        
        public OverrideDefaultStopPositionTask(
            string reelStops,
            ISpinDataProvider spinDataProvider,
            IReelsModel reelsModel)
        {
            // Entry i is the stop for reel i, so "3,0,12" sets reels 0, 1 and 2; a non-integer
            // entry makes int.Parse throw here, when the task is built.
            _stops = reelStops.Split(',').Select(int.Parse).ToList();
            _spinDataProvider = spinDataProvider;
            _reelsModel = reelsModel;
        }

        public override void Execute()
        {
            // Reels beyond the length of the list keep their current stops.
            for (var i = 0; i < _stops.Count; i++)
            {
                _spinDataProvider.CurrentSpinResult.OverrideReelStop((uint)i, _stops[i]);
            }
            Complete();
        }
    }
    
    [Raltero.Slots.GameStates.SerializableConfig.SPKTask("ResetRespinConfig")]
    public class ResetRespinConfigTask : AbstractTask
    {
        private RespinCurrentStepConfig _respinCurrentStepConfig;

        public ResetRespinConfigTask(RespinCurrentStepConfig respinCurrentStepConfig)
        {
            _respinCurrentStepConfig = respinCurrentStepConfig;
        }
        
        /// <summary>
        /// Clears the free reels, stack and offset and marks the config inactive, so later nudge
        /// and stop override tasks do nothing until these are set again.
        /// </summary>
        public override void Execute()
        {
            _respinCurrentStepConfig.Reset();
            Complete();
        }
    }
}
