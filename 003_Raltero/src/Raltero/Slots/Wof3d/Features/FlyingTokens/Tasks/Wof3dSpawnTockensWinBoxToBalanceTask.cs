/*
 * Flies a number of tokens from the keypad's win box to the balance box. It completes when they
 * land, when the win sequence is skipped, or at once if the win box can't be found. Execute
 * subscribes to the skip event, and OnComplete is the shared exit that unsubscribes, clears the
 * running flag and calls Complete. The fly-in callback checks _running, so a task that already
 * finished another way does not complete a second time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Raltero.Slots.Audio;
using Raltero.Slots.Sequences;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;
using Raltero.Slots.Keypad;
using Raltero.Slots.Keypad.BaseGame;
using Raltero.Slots.GameFeatures.FlyingToken.Controllers;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.Wof3d.Features.FlyingTokens.Tasks
{
    [SPKTask("Wof3dSpawnTockensWinBoxToBalance")]
    [SPKParameter("Duration", typeof(float), Index = 0)]
    [SPKParameter("Number of coins", typeof(int), Index = 1)]
    [SPKParameter("Coin audio ID", typeof(string), Index = 2)]
    [SPKParameter("Rollup audio ID", typeof(string), Index = 3)]
    public class Wof3dSpawnTockensWinBoxToBalanceTask : AbstractTask
    {
        private readonly FlyingTokenController _flyingTokenController;
        private readonly IAnimationDrivenAudioPlayerController _animationDrivenAudioPlayerController;
        private readonly IWinSequenceModel _winSequenceModel;
        private readonly float _duration;
        private readonly uint _numCoins;
        private readonly string _coinAudioId;
        private readonly string _rollupAudioId;

        /// <summary>
        /// True only from the start of the token flight until the first call into OnComplete.
        /// </summary>
        private bool _running;

        public Wof3dSpawnTockensWinBoxToBalanceTask(float duration, int numCoins, string coinAudioId,
            string rollupAudioId, FlyingTokenController controller,
            IAnimationDrivenAudioPlayerController animationDrivenAudioPlayerController,
            IWinSequenceModel winSequenceModel)
        {
            _duration = duration;
            _numCoins = (uint)numCoins;
            _coinAudioId = coinAudioId;
            _rollupAudioId = rollupAudioId;
            _flyingTokenController = controller;
            _animationDrivenAudioPlayerController = animationDrivenAudioPlayerController;
            _winSequenceModel = winSequenceModel;
        }

        public override void Execute()
        {
            _winSequenceModel.SkipEvent += OnSkip;
            // The keypad view is looked up in the scene on every execute. If it or its win box
            // element is missing, the task skips the flight and goes straight to OnComplete.
            var globalKeypadView = UnityEngine.Object.FindObjectOfType<GlobalKeypadView>();
            if (globalKeypadView)
            {
                var winBoxKeypadElement = globalKeypadView.GetElement(KeypadElementID.WIN_BOX);
                if (winBoxKeypadElement)
                {
                    _running = true;
                    // The win box's world position is the single spawn point for every token.
                    var positions = new List<Vector2> { winBoxKeypadElement.transform.position };
                    _flyingTokenController.SpawnTokensFrom(positions, _duration, _numCoins,
                        FlyingTokenController.Destination.BalanceBox, SafeComplete);
                    
                    if (_coinAudioId != String.Empty)
                    {
                        _animationDrivenAudioPlayerController.PlayOneShotClip(_coinAudioId);
                    }
                    
                    // If a skip is already under way, the task finishes now while the tokens keep
                    // flying. When they land, SafeComplete finds _running false and does not
                    // complete again.
                    if (_winSequenceModel.IsSkipingNow)
                    {
                        OnComplete();
                    }

                    return;
                }
            }

            OnComplete();
        }

        private void SafeComplete()
        {
            // The rollup sound plays whenever the tokens land, even if the task already finished
            // through a skip.
            _animationDrivenAudioPlayerController.PlayOneShotClip(_rollupAudioId);
            if (!_running)
            {
                return;
            }
            
            OnComplete();
        }

        private void OnSkip(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            OnComplete();
        }

        private void OnComplete()
        {
            _winSequenceModel.SkipEvent -= OnSkip;
            _running = false;
            Complete();
        }
    }
}
