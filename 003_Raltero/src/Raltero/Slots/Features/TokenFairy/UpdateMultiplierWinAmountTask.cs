/*
 * Sequence task that applies the token fairy multiplier to the displayed win. If the award model
 * reports no multiplier award, the task completes at once. Otherwise it starts the presenter's
 * slam sequence and completes only when that sequence ends.
 */
using Raltero.Slots.Features.TokenFairy.Models;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using System;
using Raltero.Slots.Audio;

namespace Raltero.Slots.Features.TokenFairy
{
    [SPKTask("UpdateMultiplierWinAmountTask")]
    public class UpdateMultiplierWinAmountTask : AbstractTask
    {
        ITokenFairyTokenMultiplierPresenter _tokenFairyMultiplierPresenter;
        ITokenFairyAwardModel _mtfModel;
        IWinBoxExecutor _winBoxExecutor;
        IWinDataProvider _winDataProvider;
        IAudioSources _audioSources;

        public UpdateMultiplierWinAmountTask(ITokenFairyAwardModel mtfModel
                                            ,ITokenFairyTokenMultiplierPresenter tokenFairyMultiplierPresenter
                                            ,IWinBoxExecutor winBoxexecutor, IWinDataProvider winDataProvider
                                            ,IAudioSources audioSources)
        {
            _mtfModel = mtfModel;
            _tokenFairyMultiplierPresenter = tokenFairyMultiplierPresenter;
            _winBoxExecutor = winBoxexecutor;
            _winDataProvider = winDataProvider;
            _audioSources = audioSources;
        }
        public override void Execute()
        {
            if (_mtfModel.IsMTFMultiplierAwardAvailable()){
                ApplyMultiplierToTotalWin();
            }
            else{
                Complete();
            }
        }
        
        void ApplyMultiplierToTotalWin(){
            // Handlers are attached before the sequence starts, so neither event is missed; each
            // handler removes itself after firing once.
            _tokenFairyMultiplierPresenter.SlamPresenterSequenceComplete += OnCompletePresenterSlamSequence;
            _tokenFairyMultiplierPresenter.SlamPresenterSequenceOnEnter += OnEnterPresenterSlamSequence;
            _tokenFairyMultiplierPresenter.ExecuteMultiplierSlamSequence();
            
            
        }
        void OnEnterPresenterSlamSequence(object sender, EventArgs e){
            _tokenFairyMultiplierPresenter.SlamPresenterSequenceOnEnter -= OnEnterPresenterSlamSequence;
            // Passes the win box the total win times the model's multiplier, for example 1500 × 3
            // = 4500. This happens when the slam begins, not when it ends.
            _winBoxExecutor.ShowWinAmount(_winDataProvider.TotalWin * _mtfModel.MultiplierValue());
            // Unpauses the two animation-driven music sources and the main music as the slam
            // begins.
            _audioSources.AnimationDrivenSoundMusic.UnPause();
            _audioSources.AnimationDrivenSoundSecondaryMusic.UnPause();
            _audioSources.Music.UnPause();
        }
        void OnCompletePresenterSlamSequence(object sender,EventArgs e){
            _tokenFairyMultiplierPresenter.SlamPresenterSequenceComplete -= OnCompletePresenterSlamSequence;
            Complete();
        }
    }
}
