/*
 * Plays the free-spins outro popup: it shows the formatted win, selects an animator tier, holds
 * for Seconds after the intro, then triggers the outro and removes itself. Start writes the text,
 * sets the tier integer and hooks the intro and outro state markers. Intro completion starts a
 * TimerTween that Update drives through the tick delegate. When the timer ends, tick goes back to
 * a no-op and TriggerOutro fires. Entering the outro marker state calls CompletedCallback and
 * destroys the GameObject.
 */
using System;
using Between.Unity;
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.Freespins.OutroPopup.Events;
using Raltero.Slots.GameFeatures.Freespins.SpinPopup.Common;
using Raltero.Slots.NumberCounting;
using Raltero.Slots.Utils;
using Zenject;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Freespins.OutroPopup
{
    public class UniversalFreeSpinsOutroPopup : MonoBehaviour
    {
        public TextFieldWrapper winText;
        public CoinFormat coinFormat = CoinFormat.PlainOver10K;
        private const string TRIGGER_TIER_INDEX = "TierIndex";

        private const string TRIGGER_OUTRO = "TriggerOutro";

        private Animator _animator;

        public int TierIndex;

        public long WinAmount;
        public float Seconds { get; set; }
        /// <summary>
        /// A no-op until a timer exists, so Update does nothing before the intro ends.
        /// </summary>
        private Action<float> tick = obj => { };

        private TimerTween _timer;

        public System.Action CompletedCallback;

        public void Update()
        {
            tick(UnityEngine.Time.deltaTime);
        }

        public void Start()
        {
            winText.text = FormattingTools.FormatCoins(WinAmount, coinFormat);
            _animator = GetComponent<Animator>();

            SubscribeToAnimatorEvents();
            
            // Sent one-based: TierIndex 0 becomes 1, and 2 becomes 3.
            _animator.SetInteger(TRIGGER_TIER_INDEX, TierIndex +1);
        }


        private void SubscribeToAnimatorEvents()
        {
            // Every intro marker is hooked, while GetBehaviour below takes only the first outro
            // marker.
            foreach (var intro in _animator.GetBehaviours<UniversalFreeSpinsOutroPopupIntroCompletedEvent>())
            {
                intro.OnStateEntered += OnIntroCompleted;
            }

            _animator.GetBehaviour<UniversalFreeSpinsOutroPopupOutroCompletedEvent>().OnStateEntered += OnOutroCompleted;
        }


        private void OnIntroCompleted(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            _timer = new TimerTween(Seconds);
            _timer.Completed += OnTimerComplete;
            tick = _timer.Update;
            _timer.Start();
        }

        private void OnTimerComplete(float obj)
        {
            tick = f => { };
            _animator.SetTrigger(TRIGGER_OUTRO);
        }

        private void OnOutroCompleted(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            // Called without a null check, so it must be set before the outro finishes.
            CompletedCallback();
            _timer = null;
            Destroy(gameObject);
        }
    }
}
