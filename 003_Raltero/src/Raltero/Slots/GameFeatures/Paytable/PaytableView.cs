/*
 * MonoBehaviour that shows the paytable pages in response to the presentation model's events. On
 * the first show it fills the pay text fields from the model's info and resets to page 0. It pages
 * forward or backward, with optional wrap-around, updating arrows, progress text and sound. It can
 * also switch a global keypad mode and fire Animator triggers on open and close.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Audio;
using Raltero.Slots.Keypad;
using TMPro;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Paytable
{
    public class PaytableView: MonoBehaviour
    {
        /// <summary>
        /// The list of pages.
        /// </summary>
        [SerializeField]
        private List<GameObject> pages;

        /// <summary>
        /// The left arrow indicator.
        /// </summary>
        [SerializeField]
        private GameObject arrowLeft;

        /// <summary>
        /// The right arrow indicator.
        /// </summary>
        [SerializeField]
        private GameObject arrowRight;

        /// <summary>
        /// Whether to circle through this list.
        /// </summary>
        [SerializeField]
        private bool cyclePages;

        /// <summary>
        /// True to play the open play table sfx
        /// </summary>
        [SerializeField]
        private bool playOpenPlayTableSFX;

        /// <summary>
        /// Optional. When set, it shows "current / total" with the current page counted from 1.
        /// </summary>
        [SerializeField]
        private TextFieldWrapper progressText;

        /// <summary>
        /// Inspector list of symbols and their pay text fields, filled from the model's paytable
        /// info.
        /// </summary>
        [SerializeField]
        private List<PaytableViewSymbol> _paytableViewSymbols;
        /// <summary>
        /// Zero-based index into pages. It is reset to 0 on every show.
        /// </summary>
        private int currentPageIndex;

        private IAudioSource audioSource;

        private IAudioClipModel audioModel;

        private GameObject currentPageInstance;

        private IPaytablePM _pm;

        /// <summary>
        /// Becomes true only after a population attempt that does not throw, so a failed attempt is
        /// retried on the next show.
        /// </summary>
        private bool populated;

        /// <summary>
        /// Subscribes to all four model events. The keypad executor is optional and may stay null.
        /// </summary>
        [Inject]
        public void Init(
            IPaytablePM pm, 
            IAudioClipModel audioModel, 
            IAudioSources audioSources,
            [InjectOptional] IGlobalKeypadExecutor globalKeypadExecutor = null)
        {
            audioSource = audioSources.SoundEffects;
            this.audioModel = audioModel;

            _globalKeypadExecutor = globalKeypadExecutor;

            _pm = pm;
            pm.OnShowPaytableRequested += ShowPaytable;
            pm.OnClosePaytableRequested += ClosePaytableAnimated;
            pm.OnPageBackwardRequested += PageBackward;
            pm.OnPageForwardRequested += PageForward;
            currentPageIndex = 0;
        }

        /// <summary>
        /// Builds lookup maps from symbol id to amount to text field, and from symbol id to amount
        /// to pay, then writes each pay into its field. ToDictionary throws on a duplicate id or
        /// amount. A view entry with no matching info throws, while extra info entries are ignored.
        /// Example: view symbol "A" with amount 3 and info "A": [(3, 50)] sets the text to "50".
        /// </summary>
        private void PopulateTextFieldsWithInfo(Dictionary<string, List<PaytableSymbolVO>> paytableInfo)
        {
            // Returns early only when both sides are empty; with one side empty the later checks
            // still run.
            if (_paytableViewSymbols.Count == 0 && paytableInfo.Count == 0)
            {
                return;
            }

            var paytableSymbolMap = _paytableViewSymbols.ToDictionary(
                                        x => x.Id,
                                        x => x.texts.ToDictionary(y => y.amount, y => y.pay));

            var paytableInfoMap = paytableInfo.ToDictionary(
                                        x => x.Key,
                                        x => x.Value.ToDictionary(y => y.Amount, y => y.Pay));
            
            foreach(var symbol in paytableSymbolMap)
            {
                if( ! paytableInfoMap.ContainsKey(symbol.Key))
                {
                    throw new System.Exception("The paytable info does not contain info for symbol: " + symbol.Key);
                }

                foreach(var payText in symbol.Value)
                {
                    if(!paytableInfoMap[symbol.Key].ContainsKey(payText.Key))
                    {
                        throw new System.Exception("The paytable info does not contain info in symbol: " + symbol.Key + " for the amount: " + payText.Key);
                    }

                    var pay = paytableInfoMap[symbol.Key][payText.Key];
                    payText.Value.text = pay.ToString();
                }
            }

            populated = true;
        }

        /// <summary>
        /// The visible page, arrows and progress text are set before any animation trigger, so the
        /// opening frame already shows page 1.
        /// </summary>
        private void ShowPaytable()
        {
            if (!populated)
            {
                PopulateTextFieldsWithInfo(_pm.GetPaytableInfo());
            }

            gameObject.SetActive(true);
            currentPageIndex = 0;
            ShowCurrentPage();


            if (playOpenPlayTableSFX)
            {
                StartCoroutine(PlayOpenSFX());
            }

            // Handle the optional global keypad
            if (_globalKeypadExecutor != null && !string.IsNullOrEmpty(keypadModeOnOpen))
            {
                _globalKeypadExecutor.SetMode(keypadModeOnOpen);
            }

            // Trigger paytable open animation event
            if (animator != null && !string.IsNullOrEmpty(animationTriggerOpen))
            {
                animator.SetTrigger(animationTriggerOpen);
            }
        }

        /// <summary>
        /// Waiting until the end of the frame lets the activation above finish before the sound
        /// plays.
        /// </summary>
        private IEnumerator PlayOpenSFX()
        {
            yield return new WaitForEndOfFrame();
            audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.PaytableOpenButtonTouched.ToString()));
        }

        /// <summary>
        /// Deactivates the paytable and, when a mode is configured, switches the keypad back.
        /// </summary>
        private void ClosePaytable()
        {
            gameObject.SetActive(false);

            // Handle the optional global keypad
            if (_globalKeypadExecutor != null && !string.IsNullOrEmpty(keypadModeOnClose))
            {
                _globalKeypadExecutor.SetMode(keypadModeOnClose);
            }

        }

        /// <summary>
        /// If we close the paytable, check if we have an animation to trigger. If we 
        /// do then trigger it, otherwise turn off the paytable straight away.
        /// </summary>
        private void ClosePaytableAnimated()
        {
            // With an animator and a close trigger, only the trigger fires and this method leaves
            // the object active.
            if (animator == null || string.IsNullOrEmpty(animationTriggerClose))
            {
                ClosePaytable();
                return;
            }

            animator.SetTrigger(animationTriggerClose);
        }

        private void PageForward()
        {
            if (ShouldMovePageForward())
            {
                // With cyclePages false, the guard stops this at the last page, so wrap-around
                // happens only when cycling. Example: with 3 pages, index 2 goes to 0.
                currentPageIndex = (currentPageIndex + 1 > pages.Count - 1) ? 0 : currentPageIndex + 1;
                ShowCurrentPage();
                audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.PaytableForward.ToString()));
            }
        }

        private void PageBackward()
        {
            if (ShouldMovePageBackward())
            {
                // Example: with 3 pages and cycling on, index 0 goes to 2.
                currentPageIndex = (currentPageIndex - 1 < 0) ? pages.Count - 1 : currentPageIndex - 1;
                ShowCurrentPage();
                audioSource.PlayOneShot(audioModel.GetAudioClip(UserInteractionSFX.PaytableBackward.ToString()));
            }
        }

        /// <summary>
        /// Shows the current page.
        /// </summary>
        private void ShowCurrentPage()
        {
            // Activates only the page whose index equals currentPageIndex. IndexOf returns the
            // first match, so a page listed twice is treated as its first position.
            foreach (var page in pages)
            {
                page.SetActive(currentPageIndex == pages.IndexOf(page));
            }

            if (arrowLeft != null)
            {
                arrowLeft.SetActive(ShouldShowLeftArrow());
            }

            if (arrowRight != null)
            {
                arrowRight.SetActive(ShouldShowRightArrow());
            }

            if (progressText != null)
            {
                // Example: index 1 of 3 pages shows "2 / 3".
                progressText.text = string.Format("{0} / {1}", currentPageIndex + 1, pages.Count);
            }
        }

        /// <summary>
        /// Determines whether the left arrow should be shown.
        /// </summary>
        /// <returns><c>true</c> if the left arrow should be shown; otherwise, <c>false</c>.</returns>
        private bool ShouldShowLeftArrow()
        {
            // When cycling, both arrows are always visible. Otherwise the left arrow is hidden on
            // the first page.
            if (!cyclePages)
            {
                return (currentPageIndex > 0);
            }
            return cyclePages;
        }

        /// <summary>
        /// Hidden on the last page unless pages cycle.
        /// </summary>
        private bool ShouldShowRightArrow()
        {
            if (!cyclePages)
            {
                return (currentPageIndex < pages.Count - 1);
            }
            return cyclePages;
        }

        /// <summary>
        /// Same rule as the right arrow, so the arrow shows exactly when paging forward is
        /// possible.
        /// </summary>
        private bool ShouldMovePageForward()
        {
            if (!cyclePages)
            {
                return (currentPageIndex < pages.Count - 1);
            }
            return cyclePages;
        }

        /// <summary>
        /// Same rule as the left arrow, for moving back.
        /// </summary>
        private bool ShouldMovePageBackward()
        {
            if (!cyclePages)
            {
                return (currentPageIndex > 0);
            }
            return cyclePages;
        }

        private IGlobalKeypadExecutor _globalKeypadExecutor;

        /// <summary>
        /// Keypad modes applied on open and close; an empty value skips the switch.
        /// </summary>
        [SerializeField]
        private string keypadModeOnOpen;

        [SerializeField]
        private string keypadModeOnClose;

        /// <summary>
        /// An optional animator to trigger an event when the paytable is opening / closing
        /// </summary>
        [SerializeField] 
        private Animator animator;
        /// <summary>
        /// Trigger names for the open and close animations; an empty value means no animation.
        /// </summary>
        [SerializeField] 
        private string animationTriggerOpen;
        [SerializeField] 
        private string animationTriggerClose;


        /// <summary>
        /// Id must match a key of the model's paytable info, or population throws.
        /// </summary>
        [System.Serializable]
        public class PaytableViewSymbol
        {
            public string Id;
            public List<PaytableViewPayTexts> texts;
        }

        /// <summary>
        /// amount must match a PaytableSymbolVO.Amount for the same symbol, or population throws.
        /// </summary>
        [System.Serializable]
        public class PaytableViewPayTexts
        {
            public int amount;
            public TextFieldWrapper pay;
        }
    }
}
