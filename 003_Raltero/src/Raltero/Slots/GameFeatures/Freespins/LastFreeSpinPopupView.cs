/*
 * Plays the last free spin popup as soon as the object starts. It hooks the exit of the
 * LastFreeSpinAnimationEvent state, fires the Play_LastSpin trigger, and on that exit raises
 * OnComplete and destroys its own object.
 */
using System;
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.Freespins.Events;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Freespins
{
    public class LastFreeSpinPopupView : MonoBehaviour
    {
        public event Action OnComplete;

        void Start()
        {
            var anim = GetComponent<Animator>();

            // The handler is attached before the trigger fires, so it is in place when the state
            // runs.
            anim.GetBehaviour<LastFreeSpinAnimationEvent>().OnStateExited += OnAnimationCompleted;
            anim.SetTrigger("Play_LastSpin");
        }

        void OnAnimationCompleted(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            // OnComplete is invoked without a null check, so a subscriber must be attached before
            // the animation ends.
            OnComplete();
            Destroy(this.gameObject);
        }
    }
}
