/*
 * Plays an anticipation animation at a reel position and destroys its own GameObject when the
 * animation finishes. RequestStart or Skip place the anticipation object and fire an animator
 * trigger, and Stop fires the outro. AnticipationCompletedMechanimEvent behaviours on the animator
 * report state exits. On the first exit the view unsubscribes, invokes the stored callback, stops
 * any audio it started and destroys itself.
 */
using System;
using Raltero.Slots.Audio;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Anticipation
{
    public class AnticipationOnReelView : MonoBehaviour
    {
        [SerializeField] private GameObject anticipationObject;
        [SerializeField] private Animator animator;

        /// <summary>
        /// Set only by Skip or Stop, so a completion that arrives before either has run finds this
        /// still null.
        /// </summary>
        private Action _completeCallback;
        private IAudioSource _audioSource;

        public Animator Animator => animator;

        /// <summary>
        /// Stores no completion callback, so Stop is expected to follow and supply the callback
        /// that runs on completion.
        /// </summary>
        public void RequestStart(Vector2 position, IAudioSource audioSource)
        {
            SubscribeToMechanimEvents();
            
            anticipationObject.transform.position = position;
            animator.SetTrigger("TriggerAnticipation");
            _audioSource = audioSource;
            _audioSource.Play();
        }

        /// <summary>
        /// Skip plays no audio, so _audioSource stays null unless RequestStart ran earlier on this
        /// view.
        /// </summary>
        public void Skip(Vector2 position, Action onSkipComplete)
        {
            SubscribeToMechanimEvents();
            _completeCallback = onSkipComplete;
            
            anticipationObject.transform.position = position;
            animator.SetTrigger("TriggerFastAnticipation");
        }

        /// <summary>
        /// Does not subscribe again and relies on the subscription made by RequestStart or Skip; a
        /// later Stop replaces any callback Skip stored.
        /// </summary>
        public void Stop(Action onStopComplete)
        {
            _completeCallback = onStopComplete;

            animator.SetTrigger("TriggerOutro");
        }

        private void OnAnticipationCompletedMechanimEventExited(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            UnsubscribeFromMechanimEvents();
            
            // The callback runs before the audio stops and before the object is destroyed.
            _completeCallback();
            if (_audioSource != null)
            {
                _audioSource.Stop();
            }
            // Destroying triggers OnDestroy, which clears the fields and repeats the unsubscribe,
            // and repeating it does nothing.
            Destroy(gameObject);
        }

        private void SubscribeToMechanimEvents()
        {
            var mechanimEventList = animator.GetBehaviours<AnticipationCompletedMechanimEvent>();
            for (var i = 0; i < mechanimEventList.Length; i++)
            {
                // Removing the handler before adding it leaves exactly one subscription per
                // behaviour, even when Skip follows RequestStart.
                mechanimEventList[i].OnStateExited -= OnAnticipationCompletedMechanimEventExited;
                mechanimEventList[i].OnStateExited += OnAnticipationCompletedMechanimEventExited;
            }
        }

        private void UnsubscribeFromMechanimEvents()
        {
            var mechanimEventList = animator.GetBehaviours<AnticipationCompletedMechanimEvent>();
            for (var i = 0; i < mechanimEventList.Length; i++)
            {
                mechanimEventList[i].OnStateExited -= OnAnticipationCompletedMechanimEventExited;
            }
        }

        private void OnDestroy()
        {
            _completeCallback = null;
            _audioSource = null;
            UnsubscribeFromMechanimEvents();
        }
    }
}
