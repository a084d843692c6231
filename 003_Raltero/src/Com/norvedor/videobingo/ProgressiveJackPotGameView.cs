/*
 * Drives the progressive jackpot panel: the jackpot amount, a status badge with three states
 * (eligible, not eligible, waiting or disconnected), an info popup, and timed banners for a win by
 * this player or by someone else. ProgressiveJackPotGameMediator calls InitView, then sets
 * vbAudioController, minBetAmount and jackpotBingoCount, and from then on pushes amounts and
 * status into the view. Opening and closing the popup both go through ShowPopupPanel, which flips
 * a flag and dispatches onPopupPanelClose on close. The win banners are coroutines that play
 * PopIn, wait, play PopOut and then hide their object, so a coroutine runner has to start them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class ProgressiveJackPotGameView : VBSceneView
    {
        public GameObject eligibleGO;

        public GameObject nonEligibleGO;
        public GameObject helpIcon;

        public GameObject myWinGO;
        public GameObject otherWinGO;
        public GameObject disconnectGO;
        public GameObject otherNamePanel;
        public GameObject otherTokenPanel;
   
        public Text JPAmount;
    
        public Button _BtnJackpotPopup;
        public Transform _JackpotAnimMarker;

        public Text myWinJPAmount;
        
        public Text otherWinJPAmount;
        
        public Text otherWinnerName;

        public GameObject _JackpotPopup;
        public Text _TxtJPPopupAmount;
        public Text _TxtJPPopupHeader;
        public Text _TxtJPPopupInfo;
        public GameObject _BgJPPopupEligible;
        public GameObject _BgJPPopupNotEligible;
        public GameObject _BgJPPopupDisconnected;

        public string _EligibleHeaderText = "HOW TO WIN!";
        public string _NotEligibleHeaderText = "BET MORE TO ENTER!";
        public string _EligibleInfoText = "Get {0} total bingos in one game to win the Jackpot! The higher you bet, the bigger the Prize!";
        public string _NotEligibleInfoText = "The Jackpot is only available when you bet {0} total Tokens or more in a game.";

        public RectTransform resetTransform;

        /// <summary>
        /// Default only; the mediator replaces it with the configured minimum qualifying bet at
        /// init, and it is used only in the not-eligible popup text.
        /// </summary>
        public long minBetAmount = 100000;
        /// <summary>
        /// Default only; the mediator replaces it with the configured bingo goal, and it fills the
        /// {0} of the eligible popup text.
        /// </summary>
        public int jackpotBingoCount = 10;
            
        [HideInInspector]
        public VBAudioController vbAudioController;

        /// <summary>
        /// Flipped on each ShowPopupPanel call rather than set from the show argument, so it
        /// matches the popup's visibility only while show and hide calls alternate.
        /// </summary>
        private bool isJackpotPopupActive = false;
        public bool IsJackpotPopupActive
        {
            get
            {
                return this.isJackpotPopupActive;
            }
        }

        public Signal onPopupPanelClose;

        public override bool InitView()
        {
            base.InitView();
            
            UIObjectId = UIConstants.MAIN_GAME_BALL_SPEED_PANEL;

            // The signal is created here, so listeners can be added only after InitView; the
            // mediator calls InitView before it adds OnJackpotPopupClose.
            onPopupPanelClose = new Signal();

            return true;
        }
        
        public override void Cleanup()
        {
            onPopupPanelClose.RemoveAllListeners();
            base.Cleanup();
        }

        public override void ResetView(ResetViewVO vo)
        {
            base.ResetView(vo);
        }

        public override void ResetViewPosition(ResetViewPositionVO vo)
        {
            base.ResetViewPosition(vo);
            //force reset
            transform.localPosition = new UnityEngine.Vector3(resetTransform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        }

        public override void PlayGameStartAnim(GameStartDataVO vo)
        {
            base.PlayGameStartAnim(vo);

            // Tweens back to the x held in initPosition over the game's animation duration;
            // PlayGameOverAnim moves it the other way, to resetTransform's x.
            LeanTween.moveLocalX(gameObject, initPosition.x, vo.animDuration);
        }

        public override void OnToggle(bool val)
        {
            base.OnToggle(val);

            // The button is optional here; when it is present it accepts clicks only while the
            // view is toggled on.
            if (_BtnJackpotPopup != null)
            {
                _BtnJackpotPopup.interactable = val;
            }
        }

        public void UpdateProgressiveContent(long amount)    
        {
            JPAmount.text = Utility.FormatNumber((ulong)amount);
        }

        /// <summary>
        /// In this state and in SetEligibilityStatus exactly one of the three badge objects is
        /// active.
        /// </summary>
        public void SetWaitStatus()
        {
            disconnectGO.SetActive(true);
            eligibleGO.SetActive(false);
            nonEligibleGO.SetActive(false);
        }

        public void SetEligibilityStatus(bool isEligible)
        {
            eligibleGO.SetActive(isEligible);
            nonEligibleGO.SetActive(!isEligible);
            disconnectGO.SetActive(false);
        }

        /// <summary>
        /// The panel is shown or hidden first; the eligibility background and text are refreshed
        /// only when showing, so a hide leaves the last content in place.
        /// </summary>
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
            // The click sound plays on every call, including closes started by game over.
            vbAudioController.PlaySound("Click", false);
            
            isJackpotPopupActive = !isJackpotPopupActive;
            
            if (_JackpotPopup != null)
            {
                _JackpotPopup.SetActive(show);
            }

            // Only a close dispatches, and the mediator answers it by resuming the game paused
            // when the popup opened.
            if (!show)
            {
                onPopupPanelClose.Dispatch();
            }
        }

        public void SetPopupEligibility(bool isEligible)
        {
            _BgJPPopupEligible.SetActive(isEligible);
            _BgJPPopupNotEligible.SetActive(!isEligible);
            _BgJPPopupDisconnected.SetActive(false);
        }

        public void SetPopupText(bool isEligible)
        {
            _TxtJPPopupHeader.text = (isEligible) ? _EligibleHeaderText : _NotEligibleHeaderText;
            // Example: eligible with jackpotBingoCount 10 gives "Get 10 total bingos in one
            // game…"; not eligible puts minBetAmount, formatted by Utility.FormatNumber, into the
            // bet sentence.
            _TxtJPPopupInfo.text = (isEligible) ? string.Format(_EligibleInfoText, jackpotBingoCount) : string.Format(_NotEligibleInfoText, Utility.FormatNumber((ulong)minBetAmount));
        }

        /// <summary>
        /// The banner stays up for 5 seconds, gets 0.5 seconds for PopOut and is then deactivated,
        /// about 5.5 seconds in all.
        /// </summary>
        public IEnumerator ShowMyJackpotWin(long winnerValue)
        {
            myWinJPAmount.text = Utility.FormatJackpotForButton(winnerValue);

            myWinGO.SetActive(true);
            myWinGO.GetComponent<Animation>().Play("PopIn");

            yield return new WaitForSeconds(5);

            myWinGO.GetComponent<Animation>().Play("PopOut");

            yield return new WaitForSeconds(0.5f);

            myWinGO.SetActive(false);
        }

        public override void PlayGameOverAnim(GameOverDataVO vo)
        {
            base.PlayGameOverAnim(vo);

            LeanTween.moveLocalX(gameObject, resetTransform.localPosition.x, vo.animDuration);
        }

        public IEnumerator ShowOtherJackpotWinner(long winnerValue, string winnerName, bool isPhone)
        {
            otherWinnerName.text = winnerName;
            otherWinJPAmount.text = Utility.FormatJackpotForButton(winnerValue);

            otherWinGO.SetActive(true);
            otherWinGO.GetComponent<Animation>().Play("PopIn");

            // On phones, name and token panels take turns: after 2 s the name panel shows, after 4
            // s the token panel, and PopOut starts at 6 s; for the first 2 s the panels are as the
            // last run left them.
            if (isPhone)
            {
                yield return new WaitForSeconds(2);
                otherNamePanel.SetActive(true);
                otherTokenPanel.SetActive(false);

                yield return new WaitForSeconds(2);
                otherNamePanel.SetActive(false);
                otherTokenPanel.SetActive(true);

                yield return new WaitForSeconds(2);
            }
            else
            {
                yield return new WaitForSeconds(5);
            }

            otherWinGO.GetComponent<Animation>().Play("PopOut");

            yield return new WaitForSeconds(0.5f);

            otherWinGO.SetActive(false);
        }
        
        /// <summary>
        /// Called every frame by the mediator. When available, the button amount uses the jackpot
        /// button format and the popup the full number; when unavailable only the popup changes,
        /// and JPAmount keeps its last value.
        /// </summary>
        public void UpdateLabels(bool isServiceAvailable, long tokens)
        {
            if (isServiceAvailable)
            {
                if (JPAmount != null)
                {
                    JPAmount.text = Utility.FormatJackpotForButton(tokens);
                }

                if (_TxtJPPopupAmount != null)
                {
                    _TxtJPPopupAmount.text = Utility.FormatNumber((ulong)tokens);
                }
            }
            else
            {
                if (_TxtJPPopupAmount != null)
                {
                    _TxtJPPopupAmount.text = "Disconnected";
                }
            }
        }
    }
}
