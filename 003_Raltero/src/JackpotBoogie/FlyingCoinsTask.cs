/*
 * Plays the bonus-round win celebration: a looping rollup sound, a balance rollup, flying coins
 * and a win-tier presentation all start together in Execute. The first four constructor arguments
 * line up by index with the SPKParameter declarations, and the rest are services. The task
 * completes only when the balance rollup calls back, which stops the loop and plays the terminator
 * clip. The win-tier callback separately writes the final amount to the win box.
 */
using System;
using Raltero.Services.NetworkServices;
using Raltero.Slots.Audio;
using Raltero.Slots.Balance;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Sequences;
using Raltero.Slots.WinTiersSystem;
using UnityEngine;
using Zenject;

namespace JackpotBoogie
{
    
    [SPKTask("FlyingCoinsOnBonusRoundWin")]
    [SPKParameter("Duration", typeof(float), Index = 0)]
    [SPKParameter("TokenRollupAudioClip", typeof(string), Index = 1)]
    [SPKParameter("TokenRollupTerminatorAudioClip", typeof(string), Index = 2)]
    [SPKParameter("WinTier", typeof(WinTiers), Index = 3)]
    public class FlyingCoinsTask : AbstractTask
    {
        private float _duration;
        private IBonusRoundModel _bonusRoundModel;
        private IBalanceBoxExecutor _balanceBoxExecutor;
        private FlyingTokens.IFlyingTokensExecutor _flyingTokensExecutor;
        private IAudioSources _audioSources;
        private AudioClip _tokenRollup;
        private AudioClip _tokenRollupTerminator;
        private IWinTiersPresentation _winTiersPresentation;
        private IWinBoxExecutor _winBoxExecutor;
        private WinTiers _winTier;
        
        public FlyingCoinsTask(float duration, string tokenRollupId, string tokenRollupTerminatorId, WinTiers tier,
            IBonusRoundModel bonusRoundModel, IBalanceBoxExecutor balanceBoxExecutor,
            FlyingTokens.IFlyingTokensExecutor flyingTokensExecutor, IAudioSources audioSources, AnimationDrivenAudioConfiguration configuration,
            IWinTiersPresentation winTiersPresentation, IWinBoxExecutor winBoxExecutor)
        {
            _duration = duration;
            _bonusRoundModel = bonusRoundModel;
            _balanceBoxExecutor = balanceBoxExecutor;
            _flyingTokensExecutor = flyingTokensExecutor;
            _audioSources = audioSources;
            _winTiersPresentation = winTiersPresentation;
            _winBoxExecutor = winBoxExecutor;
            _winTier = tier;
            
            // Clip ids are looked up by Id in the audio configuration; an unknown id leaves the
            // field null, and every playback of that clip is then skipped.
            _tokenRollup = configuration.audios.Find((x) => x.Id == tokenRollupId)?.AudioClip;
            _tokenRollupTerminator = configuration.audios.Find((x) => x.Id == tokenRollupTerminatorId)?.AudioClip;
        }
        
        public override void Execute()
        {
            if(_tokenRollup != null)
            {
                _audioSources.AnimationDrivenSoundEffects.PlayLoop(_tokenRollup, 0f);
            }

            long totalWin = _bonusRoundModel.TotalWin;
            
            _balanceBoxExecutor.ShowBalanceRollup(totalWin, 0, _duration, OnCompleteRollup);
            // Coins fly for 0.75 seconds less than the rollup, e.g. a Duration of 3 gives 2.25
            // seconds.
            _flyingTokensExecutor.SpawnFlyingCoins(_duration - .75f);
            _winTiersPresentation.ShowWin(_winTier, 0, totalWin, 0f, OnCompleteWinboxRollup);
        }

        private void OnCompleteWinboxRollup()
        {
            // Rereads TotalWin from the model rather than using the value captured in Execute.
            _winBoxExecutor.ShowWinAmount(_bonusRoundModel.TotalWin);
        }

        private void OnCompleteRollup()
        {
            if (_tokenRollup != null)
            {
                _audioSources.AnimationDrivenSoundEffects.Stop();
            }
            if (_tokenRollupTerminator != null)
            {
                _audioSources.AnimationDrivenSoundEffects.PlayOneShot(_tokenRollupTerminator);
            }

            // Complete is tied to the balance rollup only, so the sequence can continue whether or
            // not the win-tier callback has run yet.
            Complete();
        }
    }
}
