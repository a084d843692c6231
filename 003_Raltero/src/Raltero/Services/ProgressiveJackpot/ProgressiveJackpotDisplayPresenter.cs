/*
 * Drives one jackpot meter view for the game and tier set on that view. On registration it checks
 * the service and subscribes to status, timeout, local-win and celebration signals filtered to
 * that game and tier. If the jackpot is not available it shows service-down text instead and may
 * retry on a timer. Signal handlers only change the state and queue winner names; the view's
 * per-frame RequestUpdate calls Update, which renders according to the current DisplayState. A
 * local win moves through WaitingCelebration, Celebration and EndingCelebration, and during these
 * states status signals neither reset the state nor show other winners.
 */
using System;
using System.Collections.Generic;
using Frame.Authentication;
using Frame.Authentication.View;
using Frame.Logging;
using Frame.Utils;
using Raltero.Authentication.View;
using UniRx;
using UnityEngine;
using Zenject;

namespace Raltero.Services.ProgressiveJackpot
{
    public class ProgressiveJackpotDisplayPresenter : Presenter<ProgressiveJackpotDisplayView>
    {
        /// <summary>
        /// Other players' winner names waiting to be shown; the local player's name is kept apart
        /// and shown when the celebration ends.
        /// </summary>
        private readonly Queue<string> _lastWinners = new Queue<string>(); 
        /// <summary>
        /// Set by LocalWin to the Facebook name, or "Guest" when there is none.
        /// </summary>
        private string _localWinnerName;
        private IProgressiveJackpotService _jackpotService;
        private readonly CompositeDisposable _disposables = new CompositeDisposable();
        private SignalBus _signalBus;
        private IUserModel _user;
        /// <summary>
        /// Date of the last winner that was queued or won locally. It is used to skip repeats of
        /// the same win.
        /// </summary>
        private DateTime _lastWinnerDate;
        /// <summary>
        /// _awardReceivedDate and _lastValue feed the climb toward _awardValue in GetDisplayValue.
        /// _awardValue is nonzero only between LocalWin and EndLocalCelebration.
        /// </summary>
        private DateTime _awardReceivedDate;
        private long _awardValue;
        private long _lastValue;

        private DisplayState _currentDisplayState = DisplayState.Normal;

        private enum DisplayState
        {
            Normal, 
            Warning,
            Stop, 
            WaitingCelebration, 
            Celebration,
            EndingCelebration
        }

        [Inject]
        private void Init(SignalBus signalBus, IProgressiveJackpotService jackpotService, IUserModel userModel)
        {
            _signalBus = signalBus;
            _jackpotService = jackpotService;
            _user = userModel;
        }

        public override void RegisterView(ProgressiveJackpotDisplayView view)
        {
            base.RegisterView(view);
            // Update runs once per frame through the view's Unity Update.
            view.RequestUpdate += Update;
            ConnectToJackpot();
        }

        private IDisposable _reconnectionTimer;
        /// <summary>
        /// Counts scheduled retries against view.MaxConnectionRetries.
        /// </summary>
        private uint _reconnectionAttemp;

        private void ConnectToJackpot()
        {
            // A service that is down or not active ends in the stop display with no retry. Only an
            // unavailable jackpot on an active service is retried.
            if (_jackpotService.IsServiceDown)
            {
                StopDisplay();
                return;
            }

            if (_jackpotService.IsActive)
            {
                if (_jackpotService.IsJackpotAvailable(view.GameID))
                {
                    view.ShowConnectionWarning(false);

                    // Subscriptions are added only on this path, so the retries that lead here
                    // subscribe once. All of them are released in Dispose.
                    _signalBus.GetStream<ProgressiveJackpotStatusSignal>()
                            .Where(s => s.GameID == view.GameID && s.Tier == view.Tier)
                            .Subscribe(HandleUpdatedJackpotEvent).AddTo(_disposables);

                    _signalBus.GetStream<ProgressiveJackpotTimeoutSignal>()
                            .Where(s => s.GameID == view.GameID && s.Type == ProgressiveJackpotTimeoutSignal.TimeoutType.Warning)
                            .Subscribe(DisplayJackpotWarning).AddTo(_disposables);

                    _signalBus.GetStream<ProgressiveJackpotTimeoutSignal>()
                            .Where(s => s.GameID == view.GameID && s.Type == ProgressiveJackpotTimeoutSignal.TimeoutType.Stop)
                            .Subscribe(ServiceDownDisplay).AddTo(_disposables);

                    _signalBus.GetStream<ProgressiveJackpotLocalWinSignal>()
                            .Where(s => s.GameID == view.GameID && s.Tier == view.Tier)
                            .Subscribe(LocalWin).AddTo(_disposables);

                    _signalBus.GetStream<ProgressiveJackpotCelebrationSignal>()
                            .Where(s => s.GameID == view.GameID && s.Tier == view.Tier && s.Action == ProgressiveJackpotCelebrationSignal.CelebrationAction.StartCelebration)
                            .Subscribe(StartLocalCelebration).AddTo(_disposables);

                    _signalBus.GetStream<ProgressiveJackpotCelebrationSignal>()
                            .Where(s => s.GameID == view.GameID && s.Tier == view.Tier && s.Action == ProgressiveJackpotCelebrationSignal.CelebrationAction.EndCelebration)
                            .Subscribe(EndLocalCelebration).AddTo(_disposables);

                    view.SetNotQualifyingData(_jackpotService.GetMinimumBet(view.GameID, view.Tier).FormatCoins(), _jackpotService.GetJackpotBaseValue(view.GameID, view.Tier).FormatCoins());

                    CheckQualifyingBet();
                    // Sets Normal and resets the view's animator, so rendering starts from the
                    // idle state.
                    ReturnToIdle();
                }
                else
                {
                    StopDisplay();
                    // MaxConnectionRetries 0 means no limit. Example: with 5, attempts 0 to 4 pass
                    // the test, so five retries are scheduled, each after RetryConnectionTime
                    // seconds.
                    if(view.RetryConnection && (view.MaxConnectionRetries == 0 || view.MaxConnectionRetries > _reconnectionAttemp))
                    {
                        _reconnectionAttemp++;
                        // The one-shot timer disposes its own subscription before reconnecting. If
                        // another retry is scheduled, the field is then overwritten with the new
                        // timer.
                        _reconnectionTimer = Observable.Timer(TimeSpan.FromSeconds(view.RetryConnectionTime)).Subscribe(x => { _reconnectionTimer.Dispose(); ConnectToJackpot(); });
                    }
                }
            }
            else
            {
                StopDisplay();
            }
        }

        public override void Dispose()
        {
            if (view != null)
            {
                view.RequestUpdate -= Update;
            }

            _reconnectionTimer?.Dispose();
            _disposables.Dispose();
        }

        private void StopDisplay()
        {
            _currentDisplayState = DisplayState.Stop;

            // Sets Stop and hides the not-qualifying panel. Calling it with no signal uses the
            // null default.
            ServiceDownDisplay();

            view.ShowConnectionWarning(false);
            view.DisplayOnServiceDownText();
        }

        private void DisplayJackpotWarning(ProgressiveJackpotTimeoutSignal signal)
        {
            _currentDisplayState = DisplayState.Warning;
            view.SetJackpotText(_jackpotService.GetJackpotValue(view.GameID, view.Tier).FormatCoins());
        }

        private void ServiceDownDisplay(ProgressiveJackpotTimeoutSignal signal = null)
        {
            _currentDisplayState = DisplayState.Stop;
            view.ShowNotQualifyingBetPanel(false);
        }

        private void ReturnToNormal()
        {
            _currentDisplayState = DisplayState.Normal;
            view.ShowConnectionWarning(false);
            CheckQualifyingBet();
        }

        private void ReturnToIdle()
        {
            _currentDisplayState = DisplayState.Normal;
            view.ReturnToIdle();
        }

        private void WaitForCelebration()
        {
            _currentDisplayState = DisplayState.WaitingCelebration;
            view.ReturnToIdle();
        }

        private void CheckQualifyingBet()
        {
            bool isElegible = _jackpotService.IsElegible(view.GameID, view.Tier);
            if (!isElegible)
            {
                view.ShowNotQualifyingBetPanel(true);
                view.SetNotQualifyingData(_jackpotService.GetMinimumBet(view.GameID, view.Tier).FormatCoins(), _jackpotService.GetJackpotBaseValue(view.GameID, view.Tier).FormatCoins());
            }
            else
            {
                view.ShowNotQualifyingBetPanel(false);
            }
        }

        private void OnDestroy()
        {
            _disposables.Dispose();
        }

        private void Update()
        {
            // Runs every frame. Apart from the signal handlers, only the EndingCelebration case
            // changes the state.
            switch (_currentDisplayState)
            {
                case DisplayState.Normal:
                    CheckQualifyingBet();

                    if(view.IsDisplayingJackpotValue)
                    {
                        // Queued winners take priority. One name is dequeued per frame while the
                        // value text is active, and the jackpot value resumes once the queue is
                        // empty.
                        if (_lastWinners.Count == 0)
                        {
                            view.SetJackpotText(GetDisplayValue());
                        }
                        else
                        {
                            view.DisplayWinner(_lastWinners.Dequeue());
                        }
                    }
                    break;
                case DisplayState.WaitingCelebration:
                    // While waiting, the meter climbs from its last polled value toward the award
                    // (see GetDisplayValue).
                    view.SetJackpotText(GetDisplayValue());
                    break;
                case DisplayState.Celebration:
                    view.SetJackpotText(_awardValue.FormatCoins());
                    break;
                case DisplayState.EndingCelebration:
                    // EndingCelebration lasts a single frame; the next frame renders as Normal.
                    _currentDisplayState = DisplayState.Normal;
                    break;
                case DisplayState.Warning:
                    if (view.IsDisplayingJackpotValue)
                    {
                        view.SetJackpotText(GetDisplayValue());
                        view.ShowConnectionWarning(true);
                    }
                    else
                    {
                        view.ShowConnectionWarning(false);
                    }
                    break;
                case DisplayState.Stop:
                    if (view.IsDisplayingJackpotValue)
                    {
                        view.DisplayOnServiceDownText();
                    }

                    view.ShowConnectionWarning(false);
                    break;
            }
        }


        private void HandleUpdatedJackpotEvent(ProgressiveJackpotStatusSignal signal)
        {
            // Any status signal means polling works again, so Warning or Stop returns to Normal.
            // The exception is a local celebration, which is left alone.
            if (_currentDisplayState != DisplayState.Normal && !IsDoingLocalCelebration)
            {
                ReturnToNormal();
            }

            // A winner is queued only if its date differs from the last one seen, its name is not
            // empty, and it is later than the tier's initialization date. LocalWin stores the
            // local win's date, so a later status carrying that same date is not queued again.
            if (_lastWinnerDate != signal.LastWinnerDate && !string.IsNullOrEmpty(signal.LastWinnerName) && signal.LastWinnerDate > _jackpotService.GetJackpotInitializationDate(view.GameID, view.Tier))
            {
                _lastWinnerDate = signal.LastWinnerDate;
                _lastWinners.Enqueue(signal.LastWinnerName);
            }

            // Shows one queued name now rather than waiting for the next Update. Any remaining
            // names are shown by Update in Normal.
            if (_lastWinners.Count > 0 && view.IsDisplayingJackpotValue && !IsDoingLocalCelebration)
            {
                view.DisplayWinner(_lastWinners.Dequeue());
            }
        }

        private bool IsDoingLocalCelebration => 
            _currentDisplayState == DisplayState.Celebration || 
            _currentDisplayState == DisplayState.WaitingCelebration || 
            _currentDisplayState == DisplayState.EndingCelebration;

        private void LocalWin(ProgressiveJackpotLocalWinSignal signal)
        {
            _awardValue = signal.Award;
            _lastWinnerDate = signal.WinDate;
            _awardReceivedDate = DateTime.Now;

            if (_user.User.HasFacebook)
            {
                _localWinnerName = _user.User.FbName;
            }
            else
            {
                _localWinnerName = "Guest";
            }
            
            WaitForCelebration();
        }

        private string GetDisplayValue()
        {
            long valueToShow = 0;

            // With a local award pending, the shown value climbs from the last polled value by the
            // service increment per elapsed millisecond and stops at the award. Example:
            // _lastValue 1,000,000 with increment 0.5 and 2,000 ms elapsed gives 1,001,000, which
            // is shown unless the award is smaller. The cast to long drops the fraction.
            if (_awardValue != 0)
            {
                valueToShow = _awardValue;

                long newValue = (long)(_lastValue + _jackpotService.GetIncrement(view.GameID, view.Tier)*(DateTime.Now - _awardReceivedDate).TotalMilliseconds);

                valueToShow = _awardValue <= newValue ? _awardValue : newValue;
            }
            else
            {
                valueToShow = _jackpotService.GetJackpotValue(view.GameID, view.Tier);
                // Remembered as the starting point for the climb after a local win.
                _lastValue = valueToShow;
            }

            return valueToShow.FormatCoins();
        }

        private void StartLocalCelebration(ProgressiveJackpotCelebrationSignal signal)
        {
            view.ShowNotQualifyingBetPanel(false);
            view.ShowConnectionWarning(false);
            view.StartJackpotCelebration();
            // Set after the view calls, so Update shows the fixed award value from the next frame
            // on.
            _currentDisplayState = DisplayState.Celebration;
        }

        private void EndLocalCelebration(ProgressiveJackpotCelebrationSignal signal)
        {
            view.EndJackpotCelebration();
            // Clearing the award makes GetDisplayValue read the service value again.
            _awardValue = 0;
            // Shows the local player's name that LocalWin kept; other winners stay queued.
            view.DisplayLocalWinner(_localWinnerName);
            _currentDisplayState = DisplayState.EndingCelebration;
        }
    }
}
