/*
 * Plays a trigger and a one-shot sound on each visible stopped tile showing a given symbol, one
 * tile at a time with a delay between them. Execute collects the tiles and hooks into the ticker.
 * Each tick adds the elapsed seconds, and once the delay is exceeded the next tile fires. After
 * the last tile, the task unhooks from the ticker and completes.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Animation;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Tiles;
using System.Collections.Generic;
using Raltero.Slots.Audio;

namespace Raltero.Slots.WofClassic.Features.WinLines.Task
{

    [SPKTask("AnimateSymbolsInSequenceById")]
    [SPKParameter("Symbol id", typeof(string), Index = 1)]
    [SPKParameter("Trigger", typeof(string), Index = 2)]
    [SPKParameter("Delay", typeof(float), Index = 3)]
    [SPKParameter("SFX id", typeof(string), Index = 4)]
    public class AnimateSymbolsInSequenceByIdTask : Sequences.AbstractTask
    {
        public AnimateSymbolsInSequenceByIdTask(string symbolId, 
            string trigger, 
            float delay, 
            string sfxId,
            IVisibleStoppedTilesModel visibleStoppedTilesModel,
            IAnimationDrivenAudioPlayerController animationDrivenAudioPlayerController,
            ITicker ticker)
        {
            _symbolId = symbolId;
            _trigger = trigger;
            _delay = delay;
            _sfxId = sfxId;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            _animationDrivenAudioPlayerController = animationDrivenAudioPlayerController;
            _ticker = ticker;
        }
        private string _symbolId;
        private string _trigger;
        private float _delay;
        private string _sfxId;
        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private IAnimationDrivenAudioPlayerController _animationDrivenAudioPlayerController;
        private ITicker _ticker;

        private List<ITileView> _tiles;
        /// <summary>
        /// Seconds since the last tile fired; it is reset in Execute and again after each tile.
        /// </summary>
        private float _elapsedTime;

        public override void Execute()
        {
            _elapsedTime = 0;
            // If no tile has the symbol, the task completes at once.
            _tiles = _visibleStoppedTilesModel.GetTilesWithSymbolID(_symbolId);
            if (_tiles.Count == 0)
            {
                Complete();
                return;
            }
            _ticker.SecondsTicked += OnTick;
        }

        private void OnTick(float deltaTime)
        {
            _elapsedTime += deltaTime;
            // The comparison is strictly greater. With a delay of 0.5 and ticks of 0.25, the first
            // tile fires on the third tick (0.75), not the second. At most one tile fires per
            // tick, even when a tick spans several delays.
            if (_elapsedTime > _delay)
            {
                _elapsedTime = 0;
                var currentTile = _tiles[0];
                // Tiles are taken from the front of the returned list, so they fire in the order
                // GetTilesWithSymbolID produced.
                _tiles.RemoveAt(0);
                currentTile.TileAnimator.Animator.SetTrigger(_trigger);
                _animationDrivenAudioPlayerController.PlayOneShotClip(_sfxId);
                if (_tiles.Count == 0)
                {
                    // The handler is unhooked before Complete so that no further ticks reach this
                    // task.
                    _ticker.SecondsTicked -= OnTick;
                    Complete();   
                }
            }
        }
    }
}
