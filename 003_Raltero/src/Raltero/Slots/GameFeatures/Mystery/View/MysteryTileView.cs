/*
 * Animates a single mystery tile and reports when its reveal animation finishes. Idle and Reveal
 * move the Animator's MysteryState int between 1 and 2. Reveal subscribes to the reveal-complete
 * behaviours; OnRevealComplete removes that subscription and raises OnRevealCompleted.
 */
using System;
using Raltero.Slots.GameFeatures.Mystery.Animation;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Mystery.View
{
    public class MysteryTileView : MonoBehaviour
    {
        public event Action<MysteryTileView> OnRevealCompleted;

        /// <summary>
        /// Only checks the Animator setup and logs an error if the reveal-complete behaviours are
        /// missing.
        /// </summary>
        void Start()
        {
            _mechanimEvents = _animator.GetBehaviours<MysteryRevealCompleteMechanimEvent>();
            if (_mechanimEvents == null || _mechanimEvents.Length == 0)
            {
                UnityEngine.Debug.LogError(this + "'s Animator is missing <MysteryRevealCompleteMechanimEvent> MechanimEvents");
            }
        }

        private void OnDestroy()
        {
            OnRevealCompleted = null;
        }

        public void Idle()
        {
            _animator.SetInteger("MysteryState", 1);
        }

        /// <summary>
        /// Subscribes before switching to state 2, so the exit of the reveal state cannot be
        /// missed.
        /// </summary>
        public void Reveal()
        {
            var chests = _animator.GetBehaviours<MysteryRevealCompleteMechanimEvent>();
            foreach (var mechanimEvent in chests)
            {
                mechanimEvent.OnExited += OnRevealComplete;
            }

            _animator.SetInteger("MysteryState", 2);
        }

        /// <summary>
        /// Unsubscribing first keeps repeated reveals from stacking handlers and raising the event
        /// more than once.
        /// </summary>
        private void OnRevealComplete()
        {
            var chests = _animator.GetBehaviours<MysteryRevealCompleteMechanimEvent>();
            foreach (var chest in chests)
            {
                chest.OnExited -= OnRevealComplete;
            }
            OnRevealCompleted?.Invoke(this);
        }

        [SerializeField]
        private Animator _animator;

        private MysteryRevealCompleteMechanimEvent[] _mechanimEvents;
    }
}
