/*
 * Drives one jackpot meter display: its value text, winner scroller, eligibility panels,
 * connection warning and an Animator, each changed only through calls from outside. DisplayWinner
 * sets a flag that makes SetJackpotText ignore new values until ReturnToIdle clears it.
 * DisplayOnServiceDownText writes the value text regardless of that flag. The scroller's
 * completion is relayed as OnWinnerScrollingComplete, subscribed in Awake and removed in
 * OnDestroy. Winner names are cut to at most STRING_LENGTH_LIMIT characters before they are shown.
 */
using System;
using Raltero.Slots.ProgressiveJackpot;
using TMPro;
using UnityEngine;

namespace Raltero.Slots.StarsAndSevens
{
    public class SSJackpotTicker : MonoBehaviour, IJackpotTicker
    {
        [Header("GUI Settings")]
        [SerializeField] private TextMeshPro _valueText;
        [SerializeField] private TextMeshPro _winnerAlertText;
        [SerializeField] private SSAutoScrollabeJackpotWinner _winnerText;
        [SerializeField] private GameObject _timeoutWarningDecorator;
        [SerializeField] private GameObject _jackpotMeterObject;
        [SerializeField] private GameObject _notEligibleBetPanel;
        [SerializeField] private TextMeshPro _notEligibleText;
        [SerializeField] private Animator _animator;
        [SerializeField] private GameObject _eligibleBetPanel;
        /// <summary>
        /// Upper bound on displayed winner name length used by TruncateString; set per instance in
        /// the inspector.
        /// </summary>
        [SerializeField]private int STRING_LENGTH_LIMIT = 10;

        /// <summary>
        /// Set by DisplayWinner and cleared by ReturnToIdle; while it is set, SetJackpotText is
        /// ignored.
        /// </summary>
        private bool StopUpdate;

        public bool IsDisplayingJackpotValue
        {
            get => _valueText.IsActive();
        }

        public event Action OnWinnerScrollingComplete;

        void Awake()
        {
            _winnerText.OnComplete += WinnerScrollingComplete;
        }

        private void OnDestroy()
        {
            _winnerText.OnComplete -= WinnerScrollingComplete;
        }

        private void WinnerScrollingComplete()
        {
            OnWinnerScrollingComplete?.Invoke();
        }

        public void SetTrigger(string triggerID)
        {
            _animator.SetTrigger(triggerID);
        }

        public void ResetTrigger(string triggerID)
        {
            _animator.ResetTrigger(triggerID);
        }

        public void SetJackpotIneligibilityMessage(string minimumBet, string baseJackpotValue, string message)
        {
            // message is a format string with {0} for the minimum bet and {1} for the base jackpot
            // value; "Min bet {0} to qualify {1}" with "500" and "10,000" reads "Min bet 500 to
            // qualify 10,000".
            _notEligibleText.SetText(String.Format(message, minimumBet, baseJackpotValue));
        }

        public void SetJackpotIneligibilityPanelVisible(bool show)
        {
            // The two panels are kept opposite each other, and SetActive is only called when a
            // state actually changes.
            if (_notEligibleBetPanel.activeSelf != show)
                _notEligibleBetPanel.SetActive(show);
            if (_eligibleBetPanel.activeSelf == show)
                _eligibleBetPanel.SetActive(!show);
        }

        public void HideDisplay()
        {
            _jackpotMeterObject.SetActive(false);
            enabled = false;
        }

        public void SetJackpotText(string text)
        {
            if (!StopUpdate)
            {
                _valueText.SetText(text);
            }
        }

        public void DisplayOnServiceDownText(string message)
        {
            // Ignores StopUpdate, so a service-down message replaces the value text even after a
            // winner display.
            _valueText.SetText(message);
        }

        public void ShowConnectionWarning(bool show)
        {
            if (_timeoutWarningDecorator.activeSelf != show)
                _timeoutWarningDecorator.SetActive(show);
        }

        public void StartJackpotCelebration(string message, string animatorTrigger)
        {
            _winnerAlertText.SetText(message);
            _animator.SetTrigger(animatorTrigger);
        }

        public void EndJackpotCelebration(string animatorTrigger)
        {
            _winnerAlertText.SetText("");
            _animator.SetTrigger(animatorTrigger);
        }

        public void ReturnToIdle(string jackpotWonTrigger, string jackpotStartCelebrationTrigger,
            string jackpotEndCelebrationTrigger, string initialAnimatorState)
        {
            StopUpdate = false;
            if (_animator != null)
            {
                _animator.StopPlayback();
                _animator.ResetTrigger(jackpotWonTrigger);
                _animator.ResetTrigger(jackpotStartCelebrationTrigger);
                _animator.ResetTrigger(jackpotEndCelebrationTrigger);
                _animator.Play(initialAnimatorState);
            }

        }

        public void ToggleWinH(string initialAnimatorState)
        {
            _animator.StopPlayback();
            _animator.Play(initialAnimatorState);
        }

        public void ResetScrollableTicker()
        {
            _winnerText.Reset();
        }

        public void ChangeColor(Color col)
        {
            _notEligibleText.faceColor = col;
        }

        public void DisplayLocalWinner(string winnerName, string amount)
        {
            _winnerText.Reset();
            _winnerText.SetWinner(TruncateString(winnerName), amount + "!!!");
            _winnerText.StartDisplay();
        }

        public void DisplayWinner(string winnerName, string amount, string winnerAlertMessage, string jackpotWonTrigger)
        {
            _valueText.text = "";
            StopUpdate = true;
            _winnerText.Reset();
            _winnerAlertText.SetText(winnerAlertMessage);
            _winnerText.SetWinner(TruncateString(winnerName), amount + "!!!");
            _winnerText.StartDisplay();
            _animator.SetTrigger(jackpotWonTrigger);
        }

        string TruncateString(string name)
        {
            var _val = string.Empty;
            if(name.Contains(" "))
                _val = name.Substring(0, name.IndexOf(" "));

            if (_val.Length > 0 && _val.Length <= STRING_LENGTH_LIMIT)
                return _val;

            if (name.Length <= STRING_LENGTH_LIMIT)
                return name;
            
            
            return name.Substring(0, STRING_LENGTH_LIMIT);
        }
    }
}
