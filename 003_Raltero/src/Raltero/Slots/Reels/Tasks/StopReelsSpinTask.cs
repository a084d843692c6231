/*
 * Stops the spinning reels on the current spin result and completes when the scheduler reports the
 * spin finished. If a multiplier award is available, it first fires a multiplier signal with the
 * multiplier and total win, runs the presenter's entry sequence, sends an analytics event and
 * pauses three music sources. In that case the stop is requested only after the entry sequence
 * completes and the exit sequence that follows it also completes. Dispose detaches every handler
 * this task may have attached and drops its references.
 */
using System;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Bets;
using Raltero.Slots.Features.TokenFairy;
using Raltero.Slots.Features.TokenFairy.Analytics;
using Raltero.Slots.Features.TokenFairy.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("StopReelsSpin")]
    public class StopReelsSpinTask : AbstractTask, IDisposable
    {
        private ISpinScheduler spinScheduler;
        private ISpinDataProvider spinDataProvider;
        private ITokenFairyAwardModel _mtfModel;
        private ITokenFairyTokenMultiplierPresenter _multiplierPresenter;
        private SignalBus _signalBus;
        private ITokenFairyAnalyticsService _analyticService;
        private IBetModel _betModel;
        private Audio.IAudioSources _audioSources;


        [Inject]
        public void Init(ISpinScheduler spinScheduler, ISpinDataProvider spinDataProvider, ITokenFairyAwardModel mtfModel, ITokenFairyTokenMultiplierPresenter tokenFairyMultiplierPresenter, SignalBus signalBus, ITokenFairyAnalyticsService analyticService, IBetModel betModel, Audio.IAudioSources audioSources)
        {
            this.spinScheduler = spinScheduler;
            this.spinDataProvider = spinDataProvider;
            _mtfModel = mtfModel;
            _multiplierPresenter = tokenFairyMultiplierPresenter;
            _signalBus = signalBus;
            _analyticService = analyticService;
            _betModel = betModel;
            _audioSources = audioSources;
        }

        public override void Execute()
        {
            // Returning early leaves the reels spinning through the entry and exit sequences; the
            // stop request moves to OnTokenFairyExitSequenceComplete.
            if (_mtfModel.IsMTFMultiplierAwardAvailable())
            {
                TokenFairyAwardMultipierSignal tokenFairyAwardMultipierSignal = new TokenFairyAwardMultipierSignal(_mtfModel.MultiplierValue(), spinDataProvider.CurrentSpinResult.WinData.TotalWin);

                _signalBus.Fire(tokenFairyAwardMultipierSignal);

                // Subscribing before starting the sequence means a completion raised synchronously
                // inside ExecuteTokenFairyMultiplierEntrySequence is still caught.
                _multiplierPresenter.EntryPresenterSequenceComplete += OnTokenFairyEntrySequenceComplete;
                _multiplierPresenter.ExecuteTokenFairyMultiplierEntrySequence();

                // Multiplier times total win, e.g. multiplier 3 and total win 50 give 150; here it
                // goes only to analytics, while the signal above carries the unmultiplied total.
                var multipliedWin = _mtfModel.MultiplierValue() * spinDataProvider.CurrentSpinResult.WinData.TotalWin;
                _analyticService.FireMysticalChestMultiplierShown(_betModel.CurrentTotalBet, spinDataProvider.CurrentSpinResult.WinData.TotalWin, _mtfModel.MultiplierValue(), multipliedWin);
                // These sources are paused in this task and are not resumed anywhere in it.
                _audioSources.AnimationDrivenSoundMusic.Pause();
                _audioSources.AnimationDrivenSoundSecondaryMusic.Pause();
                _audioSources.Music.Pause();
                return;
            }

            spinScheduler.Completed += OnSpinCompleted;
            spinScheduler.RequestStop(spinDataProvider.CurrentSpinResult);
        }

        public void OnSpinCompleted()
        {
            // Removed before Complete so this handler does not fire again on later spins.
            spinScheduler.Completed -= OnSpinCompleted;
            Complete();
        }

        private void OnTokenFairyEntrySequenceComplete(object sender, EventArgs e)
        {
            // Each handler removes itself before chaining to the next step, so entry completion is
            // handled once and the exit handler is attached only after entry finishes.
            _multiplierPresenter.EntryPresenterSequenceComplete -= OnTokenFairyEntrySequenceComplete;

            _multiplierPresenter.ExitPresenterSequenceComplete += OnTokenFairyExitSequenceComplete;
            _multiplierPresenter.ExecuteTokenFairyExitSequence();
        }

        private void OnTokenFairyExitSequenceComplete(object sender, EventArgs e)
        {
            _multiplierPresenter.ExitPresenterSequenceComplete -= OnTokenFairyExitSequenceComplete;

            spinScheduler.Completed += OnSpinCompleted;
            spinScheduler.RequestStop(spinDataProvider.CurrentSpinResult);
        }

        public void Dispose()
        {
            // Removing a handler that was never attached does nothing, so Dispose works at any
            // stage of the flow.
            spinScheduler.Completed -= OnSpinCompleted;
            _signalBus = null;
            _multiplierPresenter.EntryPresenterSequenceComplete -= OnTokenFairyEntrySequenceComplete;
            _multiplierPresenter.ExitPresenterSequenceComplete -= OnTokenFairyExitSequenceComplete;
            _multiplierPresenter = null;
            spinScheduler = null;
            spinDataProvider = null;
            _mtfModel = null;
        }
    }
}
