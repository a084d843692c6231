using System;
using Raltero.Services.ProgressiveJackpot;
using Raltero.Common.Utils;
using TMPro;
using UnityEngine;

namespace Raltero.Slots.ProgressiveJackpot {
    /// <summary>
    /// Sent to make presenters subscribe to jackpot signals. The GameID it carries is not read in
    /// the base presenter.
    /// </summary>
    public class JackpotTickerInitSignal {
        public readonly string GameID;

        public JackpotTickerInitSignal(string gameID) {
            GameID = gameID;
        }
    }

    public class JackpotTicker : MonoBehaviour, IJackpotTicker {
        /// <summary>
        /// ProgressiveJackpot meter current value text component
        /// </summary>
        [Header("GUI Settings")]
        [SerializeField]
        private TextMeshProUGUI _valueText;

        /// <summary>
        /// ProgressiveJackpot winner alert text component.
        /// It contains the text notification displayed when an alert occurs. (celebration start/end state)
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI _winnerAlertText;

        /// <summary>
        /// ProgressiveJackpot winner text component.
        /// This scrolling text takes care of scrolling the winner text display when a winner is announced.
        /// </summary>
        [SerializeField]
        private JackpotAutoScroller _winnerText;
               
        /// <summary>
        /// ProgressiveJackpot timeout warning alert game object.
        /// This object is activated when a timeout warning signal arrives.
        /// </summary>
        [SerializeField]
        private GameObject _timeoutWarningDecorator;

        /// <summary>
        /// ProgressiveJackpot meter object.
        /// This object is used to enable or disable the jackpot meter components.
        /// </summary>
        [SerializeField]
        private GameObject _jackpotMeterObject;

        /// <summary>
        /// ProgressiveJackpot meter not eligible object.
        /// This object is used to enable or disable the error message about not eligible bet on the meter when not eligible bet is performed on spin button.
        /// </summary>
        [SerializeField]
        private GameObject _notEligibleBetPanel;

        /// <summary>
        /// Game object where the not eligible message is displayed inside the not eligible panel.
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI _notEligibleText;

        /// <summary>
        /// Animator that animates the jackpot.
        /// </summary>
        [SerializeField]
        private Animator _animator;

        [SerializeField]
        private GameObject _eligibleBetPanel;

        public event Action OnWinnerScrollingComplete;

        /// <summary>
        /// True only while the value text is active in the hierarchy, so it is false when the meter
        /// object is hidden.
        /// </summary>
        public bool IsDisplayingJackpotValue { get => _valueText.IsActive(); }

        /// <summary>
        /// This subscribes in Awake and unsubscribes in OnDestroy, so the scroller's completion is
        /// forwarded for the whole lifetime of the object.
        /// </summary>
        private void Awake() {
            _winnerText.OnComplete += WinnerScrollingComplete;
        }

        private void OnDestroy() {
            _winnerText.OnComplete -= WinnerScrollingComplete;
        }

        private void WinnerScrollingComplete() {
            OnWinnerScrollingComplete?.Invoke();
        }

        /// <summary>
        /// The message gets the minimum bet as {0} and the base jackpot value as {1}.
        /// </summary>
        public void SetJackpotIneligibilityMessage(string minimumBet, string baseJackpotValue, string message) {
            _notEligibleText.SetText(string.Format(message, minimumBet, baseJackpotValue));
        }

        /// <summary>
        /// The eligible and ineligible panels are always set to opposite states. SetActive is only
        /// called when the state actually changes.
        /// </summary>
        public void SetJackpotIneligibilityPanelVisible(bool show) {
            if (_notEligibleBetPanel.activeSelf != show) {
                _notEligibleBetPanel.SetActive(show);
            }

            if (_eligibleBetPanel.activeSelf == show) {
                _eligibleBetPanel.SetActive(!show);
            }
        }

        /// <summary>
        /// Use this method to hide the jackpot meter and ignore game logic.
        /// </summary>
        public void HideDisplay() {
            _jackpotMeterObject.SetActive(false);
            // Disabling the component stops Unity callbacks only. Public methods still work if
            // they are called.
            enabled = false;
        }

        public void SetJackpotText(string text) {
            _valueText.SetText(text);
        }

        public void DisplayOnServiceDownText(string message) {
            _valueText.SetText(message);
        }

        public void ShowConnectionWarning(bool show) {
            if (_timeoutWarningDecorator.activeSelf != show) {
                _timeoutWarningDecorator.SetActive(show);
            }
        }
        
        public void StartJackpotCelebration(string message, string animatorTrigger) {
            _winnerAlertText.SetText(message);
            _animator.SetTrigger(animatorTrigger);
        }

        public void EndJackpotCelebration(string animatorTrigger) {
            _winnerAlertText.SetText("");
            _animator.SetTrigger(animatorTrigger);
        }

        /// <summary>
        /// Clears any pending triggers before jumping to the initial state, so a trigger left over
        /// from a cancelled celebration cannot fire afterwards.
        /// </summary>
        public void ReturnToIdle(
            string jackpotWonTrigger,
            string jackpotStartCelebrationTrigger,
            string jackpotEndCelebrationTrigger,
            string initialAnimatorState
        ) {
            _animator.StopPlayback();

            _animator.ResetTrigger(jackpotWonTrigger);
            _animator.ResetTrigger(jackpotStartCelebrationTrigger);
            _animator.ResetTrigger(jackpotEndCelebrationTrigger);

            _animator.Play(initialAnimatorState);
        }

        /// <summary>
        /// Reset runs first so the speed is applied and the text starts again from the right with
        /// no repetitions counted.
        /// </summary>
        public void DisplayLocalWinner(string winnerName, string amount) {
            _winnerText.Reset();
            _winnerText.SetWinner(winnerName, amount);
            _winnerText.StartDisplay();
        }

        /// <summary>
        /// Unlike DisplayLocalWinner, this also shows the alert text and fires the won trigger on
        /// the meter animator.
        /// </summary>
        public void DisplayWinner(string winnerName, string amount, string winnerAlertMessage, string jackpotWonTrigger) {
            _winnerAlertText.SetText(winnerAlertMessage);
            _winnerText.Reset();
            _winnerText.SetWinner(winnerName, amount);
            _winnerText.StartDisplay();
            _animator.SetTrigger(jackpotWonTrigger);
        }
    }
}
