/*
 * Drives the free spins outro popup that shows the total coin win. PlayAnimation resets
 * visibility, writes the formatted amount or applies the configured zero display mode, and fires
 * the configurable start trigger. When the fade-in state exits, a timer starts; when the timer
 * ends, the end trigger fires, and the fade-out state's exit raises AnimationCompleted. Either a
 * TextMesh or a UI Text carries the amount, chosen by useTextMesh. Update feeds frame time to
 * tick, which forwards it to the timer only between the end of the fade-in and the end of the
 * timer.
 */
using System;
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.Freespins;
using UnityEngine;
using UnityEngine.UI;
using Raltero.Slots.GameFeatures.Transitions;
using Between.Unity;

using Raltero.Slots.Utils;

namespace Raltero.Slots.GameFeatures.Freespins
{
    public class FreeSpinsPopupOutro : MonoBehaviour
    {
        public event Action AnimationCompleted;
        [SerializeField]
        private string startPopupTrigger = "StartOutroPopup";
        [SerializeField]
        private string endPopupTrigger = "EndOutroPopup";
        [SerializeField]
        private TextMesh coinAmmountTextMesh;
        [SerializeField]
        private Text coinAmmountUIText;
        /// <summary>
        /// Every text write and reactivation goes only to the field this flag selects. The other
        /// field is touched only by DeactivateTextElements, which null-checks it, so only the
        /// selected field needs to be assigned.
        /// </summary>
        [SerializeField]
        private bool useTextMesh = true;
        [SerializeField]
        [Tooltip("If the total win is zero, should the game display zero, nothing, or a specified image")]
        private DisplayZeroMode shouldDisplayZero;
        [SerializeField]
        [Tooltip("The GameObject to display if SHOULD_DISPLAY_SUBSTITUTE_IMAGE selected")]
        private GameObject substituteObjectForZero;

        TimerTween timer;
        int time = 0;
        Action<float> tick = (a) => { };

        public void PlayAnimation(long coinAmmount, int time)
        {
            // Hides any substitute image that an earlier zero-win call showed, so a later non-zero
            // win shows only its text.
            if(substituteObjectForZero != null)
                substituteObjectForZero.SetActive(false);

            // Only the selected text element is reactivated; the other keeps its current active
            // state.
            if (useTextMesh)
                coinAmmountTextMesh.gameObject.SetActive(true);
            else
                coinAmmountUIText.gameObject.SetActive(true);

            this.time = time;

            // Any amount at or below zero, including a negative one, takes the zero display path.
            if (coinAmmount > 0)
            {
                DisplayAmount(coinAmmount);
            }
            else
            {
                DisplayZero();
            }

            var anim = GetComponent<Animator>();

            anim.SetTrigger(startPopupTrigger);
            // The hold timer starts only when this behaviour's state exits, not when the trigger
            // fires.
            anim.GetBehaviour<FreeSpinsOutroFadeInCompleteEvent>().OnStateExited += OnFadeInComplete;
        }

        public void Update()
        {
            tick(Time.deltaTime);
        }

        void DisplayAmount(long amount)
        {
            // FormattingTools.FormatCoins produces the displayed string, and it is written to
            // whichever field the flag selects.
            if (useTextMesh)
                coinAmmountTextMesh.text = FormattingTools.FormatCoins(amount);
            else
                coinAmmountUIText.text = FormattingTools.FormatCoins(amount);
        }

        void DisplayZero()
        {
            // A mode value outside the three cases leaves the text as an earlier call set it.
            switch (shouldDisplayZero)
            {
                case DisplayZeroMode.SHOULD_DISPLAY_ZERO:
                    if (useTextMesh)
                        coinAmmountTextMesh.text = "0";
                    else
                        coinAmmountUIText.text = "0";
                    break;
                case DisplayZeroMode.SHOULD_DISPLAY_NOTHING:
                    if (useTextMesh)
                        coinAmmountTextMesh.text = "";
                    else
                        coinAmmountUIText.text = "";
                    break;
                case DisplayZeroMode.SHOULD_DISPLAY_SUBSTITUTE_IMAGE:
                    // Both text objects are hidden, not just emptied, so that only the substitute
                    // shows. PlayAnimation reactivates the text in use on a later call.
                    DeactivateTextElements();
                    // With no substitute assigned, this mode leaves the amount area showing
                    // nothing.
                    if (substituteObjectForZero != null)
                    {
                        substituteObjectForZero.SetActive(true);
                    }
                    break;
            }
        }

        void DeactivateTextElements()
        {
            // The null checks let this run when only one of the two text fields is assigned.
            if (coinAmmountTextMesh != null)
            {
                coinAmmountTextMesh.gameObject.SetActive(false);
            }

            if (coinAmmountUIText != null)
            {
                coinAmmountUIText.gameObject.SetActive(false);
            }
        }

        public void OnFadeInComplete(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Each fade-in exit creates a fresh timer from the time stored by PlayAnimation.
            timer = new TimerTween(time);
            timer.Completed += OnTimerComplete;
            tick = timer.Update;
            timer.Start();
        }

        public void OnTimerComplete(float obj)
        {
            // Resetting tick to a no-op stops Update from driving the finished timer.
            tick = f => { };
            var anim = GetComponent<Animator>();

            anim.SetTrigger(endPopupTrigger);
            anim.GetBehaviour<FreeSpinsOutroFadeOutCompleteEvent>().OnStateExited += OnFadeOutCompleted; ;
        }

        public void OnFadeOutCompleted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (AnimationCompleted != null)
                AnimationCompleted();
        }

        void OnDestroy()
        {
            AnimationCompleted = null;
        }
    }
}
