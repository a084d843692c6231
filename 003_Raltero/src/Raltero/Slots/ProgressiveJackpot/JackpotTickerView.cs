/*
 * Unity component that fans presenter commands out to a list of jackpot ticker widgets and feeds
 * the presenter's frame loop. On injection it registers itself with the presenter. Each Unity
 * Update raises RequestUpdate, and it forwards the first ticker's scrolling-complete event.
 * Display commands go to every ticker; the displaying-value query reads the first ticker only.
 */
using System;
using System.Collections.Generic;
using Raltero.Common.Utils;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.ProgressiveJackpot
{
    public class JackpotTickerView : MonoBehaviour, IJackpotTickerView
    {
        /// <summary>
        /// Raised from Unity's Update, so it stops once HideDisplay disables this component.
        /// </summary>
        public event Action RequestUpdate;
        /// <summary>
        /// Forwarded from the first ticker only, so scrolling on other tickers never ends the
        /// presenter's winner display.
        /// </summary>
        public event Action OnWinnerScrollingComplete;
        
        [HeaderAttribute("Display Texts")]
        [SerializeField] private string _onServiceDownMessage;
        [SerializeField] private string _initialAnimatorState;
        [SerializeField] private string _jackpotWonTrigger;
        [SerializeField] private string _jackpotStartCelebrationTrigger;
        [SerializeField] private string _jackpotEndCelebrationTrigger;

        /// <summary>
        /// Matched by the presenter against the tier of a local win to decide which ticker
        /// celebrates.
        /// </summary>
        [SerializeField] private string _tier = "default";
        
        [SerializeField] private string _winnerAlertMessage = "Winner!";
        [SerializeField] private string _localWinnAlertMessage = "You Won";        
        /// <summary>
        /// Format string: {0} receives the formatted minimum bet and {1} the formatted base jackpot
        /// value.
        /// </summary>
        [SerializeField] private string _notQualifyingMessage =
            "<size=20>Not Elegible. Min bet {0} to qualify</size>\n<size=30>{1}</size>";
        /// <summary>
        /// Every display call loops over all entries; an empty list makes every call a no-op.
        /// </summary>
        [SerializeField] private List<JackpotTicker> jackpotTickers;
        
        public string Tier => _tier;
        
        [Inject]
        private void Init(IJackpotTickerPresenter presenter)
        {
            // Registration resets the presenter's winner queue and award, so it must happen before
            // the ticker init signal reaches the presenter.
            presenter.RegisterView(this);
            
            // The count check keeps an empty ticker list from throwing.
            if (jackpotTickers.Count > 0)
                jackpotTickers[0].OnWinnerScrollingComplete += WinnerScrollingComplete;
        }

        public void SetJackpotIneligibilityMessage(string minimumBet, string baseJackpotValue)
        {
            foreach (var jackpotTicker in jackpotTickers)
            {
                jackpotTicker.SetJackpotIneligibilityMessage(minimumBet,
                    baseJackpotValue, _notQualifyingMessage);
            }
        }

        public void SetJackpotIneligibilityPanelVisible(bool show)
        {
            foreach (var jackpotTicker in jackpotTickers)
            {
                jackpotTicker.SetJackpotIneligibilityPanelVisible(show);
            }
        }

        public void HideDisplay()
        {
            // Disabling the component stops Unity from calling Update, so the presenter stops
            // getting RequestUpdate.
            enabled = false;
            foreach (var jackpotTicker in jackpotTickers)
            {
                jackpotTicker.HideDisplay();
            }
        }

        /// <summary>
        /// False with no tickers, so the presenter never shows values or winners then.
        /// </summary>
        public bool IsDisplayingJackpotValue => jackpotTickers.Count > 0 && jackpotTickers[0].IsDisplayingJackpotValue;

        public void SetJackpotText(string text)
        {
            foreach (var jackpotTicker in jackpotTickers)
            {
                jackpotTicker.SetJackpotText(text);
            }
        }

        public void DisplayOnServiceDownText()
        {
            foreach (var jackpotTicker in jackpotTickers)
            {
                jackpotTicker.DisplayOnServiceDownText(_onServiceDownMessage);
            }
        }

        public void PublishWinAmount(long winAmount)
        {
        }

        public void ShowConnectionWarning(bool show)
        {
            foreach (var jackpotTicker in jackpotTickers)
            {
                jackpotTicker.ShowConnectionWarning(show);
            }
        }

        public void StartJackpotCelebration()
        {
            foreach (var jackpotTicker in jackpotTickers)
            {
                jackpotTicker.StartJackpotCelebration(_localWinnAlertMessage, _jackpotStartCelebrationTrigger);
            }
        }

        public void EndJackpotCelebration()
        {
            foreach (var jackpotTicker in jackpotTickers)
            {
                jackpotTicker.EndJackpotCelebration(_jackpotEndCelebrationTrigger);
            }
        }

        public void ReturnToIdle()
        {
            foreach (var jackpotTicker in jackpotTickers)
            {
                jackpotTicker.ReturnToIdle(_jackpotWonTrigger, _jackpotStartCelebrationTrigger,
                    _jackpotEndCelebrationTrigger, _initialAnimatorState);
            }
        }

        public void DisplayLocalWinner(string winnerName, long amount)
        {
            foreach (var jackpotTicker in jackpotTickers)
            {
                // Amounts are formatted here, so tickers receive only display text.
                jackpotTicker.DisplayLocalWinner(winnerName, FormattingTools.FormatCoins(amount));
            }
        }

        public void DisplayWinner(string winnerName, long amount)
        {
            foreach (var jackpotTicker in jackpotTickers)
            {
                jackpotTicker.DisplayWinner(winnerName, FormattingTools.FormatCoins(amount), _winnerAlertMessage,
                    _jackpotWonTrigger);
            }
        }
        private void WinnerScrollingComplete()
        {
            OnWinnerScrollingComplete?.Invoke();
        }

        private void Update()
        {
            RequestUpdate?.Invoke();
        }

        private void OnDestroy()
        {
            // Unsubscribes from the same first ticker subscribed in Init.
            if (jackpotTickers.Count > 0)
                jackpotTickers[0].OnWinnerScrollingComplete -= WinnerScrollingComplete;
        }
    }
}
