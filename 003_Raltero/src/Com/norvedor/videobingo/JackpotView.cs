/*
 * Drives the jackpot panel: the amount label, an eligible or not-eligible look, and an info popup
 * whose header and text depend on eligibility. Callers push state in through UpdateLabels,
 * UpdateMinBetAmount, SetWaitStatus and SetStatus. The popup reads minBetAmount and
 * jackpotBingoCount only when it is filled, so UpdateMinBetAmount must run before the popup is
 * shown for the not-eligible text to carry the current minimum.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class JackpotView : VBSceneView
    {
        /// <summary>
        /// Not serialized, so it has to be assigned in code before SetStatus or ShowPopupPanel run,
        /// as both call it without a null check.
        /// </summary>
        [HideInInspector] public VBAudioController vBAudioController;
        public Text _TxtJPAmount;
        public Image bgEligible;
        public Image bgNotEligible;
        public GameObject statusEligible;
        public GameObject statusNotEligible;
        public Text minBetText;
        public string _EligibleHeaderText = "HOW TO WIN!";
        public string _NotEligibleHeaderText = "BET MORE TO ENTER!";
        /// <summary>
        /// The two info strings are format templates: {0} becomes jackpotBingoCount in the eligible
        /// text and the formatted minBetAmount in the not-eligible one, so with the default of 10
        /// the eligible text reads "Get 10 total bingos...".
        /// </summary>
        public string _EligibleInfoText = "Get {0} total bingos in one game to win the Jackpot! The higher you bet, the bigger the Prize!";
        public string _NotEligibleInfoText = "The Jackpot is only available when you bet {0} total Tokens or more in a game.";
        public Button _BtnJackpotPopup;
        public GameObject _JackpotPopup;
        public Text _TxtJPPopupAmount;
        public Text _TxtJPPopupHeader;
        public Text _TxtJPPopupInfo;
        public Image _BgJPPopupEligible;
        public Image _BgJPPopupNotEligible;

        /// <summary>
        /// Default minimum bet, used until UpdateMinBetAmount replaces it.
        /// </summary>
        long minBetAmount = 100000;
        private bool isJackpotPopupActive = false;

        public int jackpotBingoCount = 10;

        public override void Cleanup()
        {
            try
            {
                Destroy(_TxtJPAmount);
                Destroy(statusEligible);
                Destroy(statusNotEligible);
                Destroy(minBetText);
                Destroy(_BtnJackpotPopup);
                Destroy(_JackpotPopup);
                Destroy(_TxtJPPopupAmount);
                Destroy(_TxtJPPopupInfo);
                Destroy(_TxtJPPopupHeader);
                Destroy(_BgJPPopupEligible);
                Destroy(_BgJPPopupNotEligible);
                Destroy(bgEligible); Destroy(bgNotEligible);
                bgNotEligible = null;
                statusEligible = null;
                statusNotEligible = null;
                _BtnJackpotPopup = null;
                _JackpotPopup = null;
                base.Cleanup();
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[JackpotView]: Cleanup: Error", e));
            }
        }

        public void updateAmountText(string val)
        {
            _TxtJPAmount.text = val;
        }

        public void UpdateMinBetAmount(long amount)
        {
            minBetAmount = amount;
            // The ulong cast expects a non-negative amount; a negative one would wrap to a very
            // large number.
            minBetText.text = Utility.FormatNumber((ulong)minBetAmount);
        }

        public void SetWaitStatus()
        {
            bgEligible.enabled = false;
            bgNotEligible.enabled = false;
            statusEligible.SetActive(false);
            statusNotEligible.SetActive(false);
        }

        public void SetStatus(bool isEligible)
        {
            // A sound plays only when the state actually changes, judged by which status object is
            // currently active. Repeated calls with the same value stay silent, and after
            // SetWaitStatus both objects are inactive, so the next call always plays one.
            if (!statusEligible.activeSelf && isEligible) {
                vBAudioController.PlaySound("SFX_GoldCard_BetEligible", false);
            } else if(!statusNotEligible.activeSelf && !isEligible) {
                vBAudioController.PlaySound("SFX_GoldCard_BetIneligible", false);
            }

            bgEligible.enabled = isEligible;
            bgNotEligible.enabled = !isEligible;
            statusEligible.SetActive(isEligible);
            statusNotEligible.SetActive(!isEligible);
        }

        public void ShowJackpotPopup(bool show, bool isEligible)
        {
            ShowPopupPanel(show);
            if (show)
            {
                SetPopupEligibility(isEligible);
                SetPopupText(isEligible);
            }
        }

        public void ShowPopupPanel(bool show)
        {
            // The click sound plays on both show and hide; the popup object is null-checked
            // because Cleanup clears it.
            vBAudioController.PlaySound("Click", false);
            isJackpotPopupActive = !isJackpotPopupActive;
             if (_JackpotPopup != null)
             {
                _JackpotPopup.SetActive(show);
             }
        }

        public void SetPopupEligibility(bool isEligible)
        {
            _BgJPPopupEligible.enabled = isEligible;
            _BgJPPopupNotEligible.enabled = !isEligible;
        }

        public void SetPopupText(bool isEligible)
        {
            _TxtJPPopupHeader.text = ( isEligible ? _EligibleHeaderText : _NotEligibleHeaderText );
            _TxtJPPopupInfo.text = ( isEligible ? string.Format( _EligibleInfoText, jackpotBingoCount ) : string.Format( _NotEligibleInfoText, Utility.FormatNumber((ulong)minBetAmount) ) );
        }

        public void UpdateLabels(bool isServiceAvailable, long tokens)
        {
            if (isServiceAvailable)
            {
                _TxtJPAmount.text = Utility.FormatNumber((ulong)tokens);
                _TxtJPPopupAmount.text = Utility.FormatNumber((ulong)tokens);
            }
            else
            {
                // Only the main label changes here; the popup amount keeps the last value it was
                // given.
                _TxtJPAmount.text = "Disconnected";
            }
        }
    }
}
