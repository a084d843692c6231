/*
 * Drives the free spins intro popup. PlayAnimation fills the count and multiplier texts and fires
 * the start trigger. When the fade-in state exits, a timer starts with the stored time, and when
 * the timer ends the end trigger fires; the fade-out state's exit then raises AnimationCompleted.
 * The tick delegate is a no-op except while the timer runs, so Update drives only the active
 * timer.
 */
using System;
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.Freespins;
using UnityEngine;
using Between.Unity;

namespace Raltero.Slots.GameFeatures.Freespins
{
    public class FreeSpinsPopupIntro : MonoBehaviour
    {
        public event Action AnimationCompleted;
        [SerializeField]
        TextMesh freeSpinsAmmountText;
        [SerializeField]
        TextMesh multiplierAmmountText;

        TimerTween timer;
        int time = 0;
        Action<float> tick = (obj) => { };

        public void PlayAnimation(int freeSpinsAmmount, int multiplier, int time)
        {
            this.time = time;
            freeSpinsAmmountText.text = freeSpinsAmmount.ToString();
            // The multiplier is prefixed with "x", so 3 displays as x3.
            multiplierAmmountText.text = "x" + multiplier.ToString();

            var anim = GetComponent<Animator>();

            anim.SetTrigger("StartIntroWinPopup");
            // GetBehaviour finds the fade-in state behaviour on the animator's controller. Its
            // exit, not a fixed delay, starts the hold.
            anim.GetBehaviour<FreeSpinsIntroFadeInCompleteAnimationEvent>().OnStateExited += OnFadeInCompleted;
        }

        public void Update()
        {
            tick(UnityEngine.Time.deltaTime);
        }

        public void OnFadeInCompleted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            timer = new TimerTween(time);
            timer.Completed += OnTimerComplete;
            // Update now forwards each frame's deltaTime to the timer until OnTimerComplete resets
            // tick.
            tick = timer.Update;
            timer.Start();
        }

        public void OnTimerComplete(float obj)
        {
            // Resetting tick to a no-op stops Update from feeding the finished timer.
            tick = obj => { };
            var anim = GetComponent<Animator>();

            anim.SetTrigger("EndIntroPopup");
            anim.GetBehaviour<FreeSpinsIntroFadeOutCompleteAnimationEvent>().OnStateExited += OnFadeOutCompleted; ;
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
