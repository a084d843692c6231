/*
 * Triggers an animation on each visible tile with a given symbol id, one tile at a time, with a
 * sound clip per tile, and completes after the last one. The tile list is fetched once in Execute
 * and consumed from the front by a ticker callback that adds up elapsed seconds. The callback
 * removes itself when the list is empty. With no matching tiles the task completes at once without
 * subscribing.
 */
using System.Collections.Generic;
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;
using Raltero.Slots.Animation;

namespace Raltero.Slots.Wof10x.Features.WinLines.Task
{
    [SPKTask("Wof10xAnimateSymbolsInSequenceById")]
    [SPKParameter("Symbol id", typeof(string), Index = 1)]
    [SPKParameter("Trigger", typeof(string), Index = 2)]
    [SPKParameter("Delay", typeof(float), Index = 3)]
    [SPKParameter("SFX id", typeof(string), Index = 4)]
    public class Wof2x4xAnimateSymbolsInSequenceByIdTask : AbstractTask
    {
        private string _symbolId;
        private string _trigger;
        private float _delay;
        private string _sfxId;
        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private IAnimationDrivenAudioPlayerController _animationDrivenAudioPlayerController;
        private ITicker _ticker;
        
        private List<ITileView> _tiles;
        private float _elapsedTime;

        public Wof2x4xAnimateSymbolsInSequenceByIdTask(string symbolId, 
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
        
        public override void Execute()
        {
            // Resetting the timer means a re-run starts its first wait from zero.
            _elapsedTime = 0;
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
            // The test is strictly greater, and even the first tile waits a full delay. With a
            // delay of 0.5 and 0.2-second ticks, the first tile fires on the third tick at 0.6.
            // Resetting to 0 drops the 0.1 overshoot, so the spacing is never shorter than the
            // delay, and at most one tile fires per tick.
            if (_elapsedTime > _delay)
            {
                _elapsedTime = 0;
                ITileView tile = _tiles[0];
                // The list is consumed in place, so the order the model returned sets the
                // animation order.
                _tiles.RemoveAt(0);
                tile.TileAnimator.Animator.SetTrigger(_trigger);
                _animationDrivenAudioPlayerController.PlayOneShotClip(_sfxId);

                // After the last tile, the handler is removed before Complete, so no further tick
                // can touch the empty list.
                if (_tiles.Count == 0)
                {
                    _ticker.SecondsTicked -= OnTick;
                    Complete();
                }
            }
        }
        
    }
}
