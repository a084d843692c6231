/*
 * Drives a progressive jackpot ticker through a small display state machine. Jackpot service
 * signals, handled by overrides of the base presenter, change the state and queue winners. The
 * view's per-frame RequestUpdate runs Update, which renders whatever the current state calls for.
 * A view must register first, since RegisterView resets the winner queue and Initialize returns
 * early without a view. Remote winners from status signals and the local player's own win share
 * one queue: remote entries are shown while the view displays its jackpot value, and the local
 * entry is taken out when its celebration ends.
 */
using System;
using System.Collections.Generic;
using Raltero.Common.Logger;
using Raltero.Common.Utils;
using Raltero.Services.ProgressiveJackpot;
using Raltero.Services.UserService;
using Raltero.Slots.Bets;
using Raltero.Slots.Services.SpinService;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.ProgressiveJackpot
{
    public class JackpotTickerPresenter : JackpotPresenterBase, IJackpotTickerPresenter
    {
        /// <summary>
        /// One winner waiting to be shown; localuser marks the entry made from this player's own
        /// win, which TakeLocalWinner picks out.
        /// </summary>
        public class WinnerData
        {
            public string name;
            public DateTime winDate;
            public long amount;
            public bool localuser;
        }

        /// <summary>
        /// Selects what Update renders each frame; the field starts at Normal, the enum's first
        /// value.
        /// </summary>
        private enum DisplayState
        {
            Normal,
            Warning,
            Stop,
            WaitingCelebration,
            Celebration,
            EndingCelebration,
        }

        /// <summary>
        /// Compared with _lastWinTier so that only the ticker whose tier matches the local win
        /// reacts to celebration signals.
        /// </summary>
        protected override string JackpotTier => _view.Tier;
        private IJackpotTickerView _view;
        /// <summary>
        /// FIFO of winners still to display, filled by status and local-win signals and drained in
        /// Update, status handling and TakeLocalWinner.
        /// </summary>
        private readonly Queue<WinnerData> _lastWinners = new Queue<WinnerData>();

        /// <summary>
        /// Newest winner date seen; a status winner is queued only when strictly later.
        /// InitializeValues sets it to UtcNow, so winners dated before registration are skipped.
        /// </summary>
        private DateTime _lastWinnerDate;
        private DateTime _awardReceivedDate;
        /// <summary>
        /// Award of the pending local win; it is 0 except between a local win and the end of its
        /// celebration.
        /// </summary>
        private long _awardValue;
        private string _lastWinTier;
        /// <summary>
        /// Last display text computed while online; it is shown unchanged while Unity reports the
        /// internet as unreachable.
        /// </summary>
        private string _displayValueBeforeDisconnection;

        /// <summary>
        /// True for the whole local win flow, from award to the frame after the celebration ends;
        /// in it, status signals neither reset the state nor show remote winners.
        /// </summary>
        private bool IsDoingLocalCelebration =>
            _currentDisplayState == DisplayState.Celebration ||
            _currentDisplayState == DisplayState.WaitingCelebration ||
            _currentDisplayState == DisplayState.EndingCelebration;

        private DisplayState _currentDisplayState;

        public JackpotTickerPresenter(IProgressiveJackpotService jackpotService, SignalBus signalBus, IUserModel user,
            RemoteConfigVO remoteConfigVO,
            IBetModel betModel)
            : base(jackpotService, signalBus, user, remoteConfigVO, betModel)
        {
        }

        /// <summary>
        /// Order matters: a service that is down wins over availability, and an unavailable jackpot
        /// hides the display, which also stops the view's Update from raising RequestUpdate.
        /// </summary>
        protected override void Initialize(JackpotTickerInitSignal initSignal)
        {
            if (_view == null) return;

            base.Initialize(initSignal);
            _view.RequestUpdate += Update;
            _view.OnWinnerScrollingComplete += WinnerScrollingComplete;
            if (IsJackpotServiceDown())
            {
                _currentDisplayState = DisplayState.Stop;
                _view.ShowConnectionWarning(false);
                _view.DisplayOnServiceDownText();
                return;
            }

            if (IsJackpotAvailable())
            {
                _view.ShowConnectionWarning(false);
                CheckQualifyingBet();
            }
            else
                _view.HideDisplay();
        }

        /// <summary>
        /// Called from the view's injection method; it clears the winner queue, so any winner
        /// queued earlier is dropped.
        /// </summary>
        public void RegisterView(IJackpotTickerView view)
        {
            _view = view;
            InitializeValues();
        }

        /// <summary>
        /// Ignored only while waiting for a celebration, so a pending local award is not switched
        /// to the warning display.
        /// </summary>
        protected override void HandleTimeoutWarningEvent(ProgressiveJackpotTimeoutSignal signal)
        {
            if (_currentDisplayState == DisplayState.WaitingCelebration)
                return;
            _currentDisplayState = DisplayState.Warning;
            _view.SetJackpotText(FormattingTools.FormatCoins(GetJackpotValue()));
        }

        /// <summary>
        /// Hides the ineligibility panel; the next Update in Stop shows the service-down text.
        /// </summary>
        protected override void HandleServiceDownEvent(ProgressiveJackpotTimeoutSignal signal = null)
        {
            if (_currentDisplayState == DisplayState.WaitingCelebration)
                return;
            _currentDisplayState = DisplayState.Stop;
            _view.SetJackpotIneligibilityPanelVisible(false);
        }

        /// <summary>
        /// Status updates are how the Warning and Stop states recover: any state other than Normal,
        /// outside a local celebration, goes back to Normal first.
        /// </summary>
        protected override void HandleJackpotStatusEvent(ProgressiveJackpotStatusSignal signal)
        {
            if (_currentDisplayState != DisplayState.Normal && !IsDoingLocalCelebration)
            {
                _view.ReturnToIdle();
                ReturnToNormal();
            }

            // A winner is queued only if it is newer than the last one seen, has a name, and won
            // after the jackpot's initialization date.
            if (_lastWinnerDate < signal.LastWinnerDate && !string.IsNullOrEmpty(signal.LastWinnerName) &&
                signal.LastWinnerDate > GetJackpotInitializationDate())
            {
                _lastWinnerDate = signal.LastWinnerDate;
                // Any name containing "guest" in any letter case is shown as "Guest".
                string winnerName = signal.LastWinnerName.ToLower().Contains("guest") ? "Guest" : signal.LastWinnerName;
                // The amount is estimated as LastValue plus 20 feeds, e.g. LastValue 10,000 and
                // LastFeed 50 give 11,000; the 20L keeps the product in long arithmetic.
                _lastWinners.Enqueue(new WinnerData
                {
                    name = winnerName,
                    winDate = signal.LastWinnerDate,
                    amount = LastValue + signal.LastFeed * 20L,
                    localuser = false
                });
            }

            // Shows at most one queued winner per status signal, and only while the view is
            // showing the jackpot value.
            if (_lastWinners.Count > 0 && _view.IsDisplayingJackpotValue && !IsDoingLocalCelebration)
            {
                WinnerData winnerData = _lastWinners.Dequeue();
                _view.DisplayWinner(winnerData.name, winnerData.amount);
            }
        }

        /// <summary>
        /// Queues the local entry and waits for the celebration signal instead of showing it now.
        /// Setting _lastWinnerDate to the win date stops a later status carrying the same win from
        /// queueing it again.
        /// </summary>
        protected override void HandleLocalWinEvent(ProgressiveJackpotLocalWinSignal signal)
        {
            _awardValue = signal.Award;
            _view.PublishWinAmount(_awardValue);
            _lastWinnerDate = signal.WinDate;
            _awardReceivedDate = DateTime.Now;
            string winnerName = _user.HasFacebook ? _user.FullName : "Guest ";
            _lastWinners.Enqueue(new WinnerData
            {
                name = winnerName,
                winDate = signal.WinDate,
                amount = signal.Award,
                localuser = true
            });

            _lastWinTier = signal.Tier;
            WaitForCelebration();
        }

        /// <summary>
        /// Starts only if a local win is pending and the signal reaches the ticker of the winning
        /// tier; otherwise it is ignored.
        /// </summary>
        protected override void HandleLocalCelebrationEvent(ProgressiveJackpotCelebrationSignal signal)
        {
            if (_currentDisplayState != DisplayState.WaitingCelebration)
                return;

            if (JackpotTier != _lastWinTier)
                return;

            // Sets the base presenter's last value to the award, so later displays start from the
            // won amount.
            SetLastValueToAward(_awardValue);
            _view.SetJackpotIneligibilityPanelVisible(false);
            _view.ShowConnectionWarning(false);
            _view.StartJackpotCelebration();
            _currentDisplayState = DisplayState.Celebration;
        }

        /// <summary>
        /// Unlike the start handler, this does not check the state, only the tier.
        /// </summary>
        protected override void HandleEndLocalCelebrationEvent(ProgressiveJackpotCelebrationSignal signal)
        {
            if (JackpotTier != _lastWinTier)
                return;
            _view.EndJackpotCelebration();
            // The local entry is taken from wherever it sits in the queue; other winners keep
            // their order.
            if (_lastWinners.Count > 0)
            {
                // Null when the queue holds no local entry, in which case no local winner is
                // shown.
                var winnerData = TakeLocalWinner();
                if (winnerData != null)
                    _view.DisplayLocalWinner(winnerData.name, _awardValue);
            }

            // EndingCelebration lasts until the next Update turns it into Normal, which keeps
            // status signals from showing a remote winner on top of the ending animation.
            _currentDisplayState = DisplayState.EndingCelebration;
            _awardValue = 0;
            // Clearing the tier stops later celebration and win-amount signals from matching this
            // ticker.
            _lastWinTier = string.Empty;
        }

        /// <summary>
        /// Sets the display base to the award without a celebration, but only for the ticker of the
        /// winning tier.
        /// </summary>
        protected override void HandleSetJackpotDisplayToWinAmountEvent(SetJackpotDisplayToWinAmountSignal signal)
        {
            if (JackpotTier != _lastWinTier)
                return;

            SetLastValueToAward(_awardValue);
        }

        /// <summary>
        /// Shared by status handling and winner scrolling; it re-checks the bet, so the
        /// ineligibility panel matches the current bet.
        /// </summary>
        private void ReturnToNormal()
        {
            _currentDisplayState = DisplayState.Normal;
            _view.ShowConnectionWarning(false);
            CheckQualifyingBet();
        }

        private void WaitForCelebration()
        {
            _currentDisplayState = DisplayState.WaitingCelebration;
            // Resets the tickers' animators so the celebration starts from idle.
            _view.ReturnToIdle();
        }

        /// <summary>
        /// Rotates the queue once, keeping the first local entry and re-enqueueing the rest in
        /// order. For example, [A, L, B] returns L and leaves [A, B]. Any further local entry stays
        /// queued and is later shown as an ordinary winner.
        /// </summary>
        private WinnerData TakeLocalWinner()
        {
            WinnerData local = null;
            int count = _lastWinners.Count;
            for (int i = 0; i < count; i++)
            {
                WinnerData entry = _lastWinners.Dequeue();
                if (local == null && entry.localuser)
                    local = entry;
                else
                    _lastWinners.Enqueue(entry);
            }

            return local;
        }

        /// <summary>
        /// The minimum bet and base value come from the base presenter and fill the view's
        /// not-qualifying format string in that order.
        /// </summary>
        private void CheckQualifyingBet()
        {
            if (!IsBetEligibleForJackpot())
            {
                _view.SetJackpotIneligibilityPanelVisible(true);
                _view.SetJackpotIneligibilityMessage(
                    FormattingTools.FormatCoins(GetMinimumJackpotBet()),
                    FormattingTools.FormatCoins(GetJackpotBaseValue())
                );
            }
            else
            {
                _view.SetJackpotIneligibilityPanelVisible(false);
            }
        }

        /// <summary>
        /// Runs once per frame through the view's RequestUpdate event.
        /// </summary>
        private void Update()
        {
            switch (_currentDisplayState)
            {
                case DisplayState.Normal:
                    // Re-checked every frame, so a bet change updates the panel without any
                    // signal.
                    CheckQualifyingBet();
                    if (_view.IsDisplayingJackpotValue)
                    {
                        if (_lastWinners.Count == 0)
                        {
                            if (Application.internetReachability == NetworkReachability.NotReachable)
                                _view.SetJackpotText(_displayValueBeforeDisconnection);
                            else
                            {
                                _displayValueBeforeDisconnection =
                                    GetDisplayValue(_awardValue, _awardReceivedDate);
                                _view.SetJackpotText(GetDisplayValue(_awardValue, _awardReceivedDate));
                            }
                        }
                        else
                        {
                            // Shows at most one queued winner per frame, and only while the view
                            // displays the jackpot value.
                            WinnerData winnerData = _lastWinners.Dequeue();
                            _view.DisplayWinner(winnerData.name, winnerData.amount);
                        }
                    }

                    break;

                case DisplayState.WaitingCelebration:
                    // While waiting, the running display value keeps ticking; Celebration below
                    // shows the fixed award instead.
                    _view.SetJackpotText(GetDisplayValue(_awardValue, _awardReceivedDate));
                    break;

                case DisplayState.Celebration:
                    _view.SetJackpotText(FormattingTools.FormatCoins(_awardValue));
                    break;

                case DisplayState.EndingCelebration:
                    // Pass-through state: it holds for one frame, then normal rendering resumes.
                    _currentDisplayState = DisplayState.Normal;
                    break;

                case DisplayState.Warning:
                    // The connection warning shows only while the jackpot value is on screen, so
                    // it is hidden during winner scrolling.
                    if (_view.IsDisplayingJackpotValue)
                    {
                        _view.SetJackpotText(GetDisplayValue(_awardValue, _awardReceivedDate));
                        _view.ShowConnectionWarning(true);
                    }
                    else
                    {
                        _view.ShowConnectionWarning(false);
                    }

                    break;

                case DisplayState.Stop:
                    // Re-shows the service-down text each frame the view is back on its value
                    // display.
                    if (_view.IsDisplayingJackpotValue)
                        _view.DisplayOnServiceDownText();
                    _view.ShowConnectionWarning(false);
                    break;
            }
        }

        /// <summary>
        /// Raised by the view when its first ticker finishes scrolling a winner; it returns to
        /// Normal from any state.
        /// </summary>
        private void WinnerScrollingComplete()
        {
            _view.ReturnToIdle();
            ReturnToNormal();
        }

        private void InitializeValues()
        {
            _lastWinners.Clear();
            _awardValue = 0;
            _lastWinTier = string.Empty;

            _lastWinnerDate = DateTime.UtcNow;
        }

        /// <summary>
        /// Unsubscribes only when a view was registered, matching the subscriptions made in
        /// Initialize.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (_view != null)
            {
                _view.RequestUpdate -= Update;
                _view.OnWinnerScrollingComplete -= WinnerScrollingComplete;
            }
        }
    }
}
