/*
 * Plays a pop-up's intro, idle and outro through Animator triggers and reports when the whole
 * sequence has ended. StartIntroOutro starts a coroutine that fires the intro trigger and waits
 * until the intro state behaviour calls OnIntroComplete. It then idles for the given seconds or
 * until the left mouse button is pressed. Next it fires the outro trigger and waits for
 * OnOutroComplete before invoking the callback. OnValidate warns in the editor when the animator
 * lacks the triggers or behaviours this relies on.
 */
using System.Collections;
using Raltero.Slots.Animation;
using UnityEngine;

namespace Raltero.Slots.PopUps
{
    [RequireComponent(typeof(Animator))]
    public class PopUp : MonoBehaviour, IntroCompleteHandler, OutroCompleteHandler
    {
        private const string START_INTRO_TRIGGER = "StartIntro";
        private const string START_OUTRO_TRIGGER = "StartOutro";

        [SerializeField] private Animator _animator;

        private event System.Action _onComplete;

        private bool _introComplete;
        private bool _outroComplete;
        
        /// <summary>
        /// Runs as a coroutine on this component, so the GameObject must be active. The callback
        /// fires frames later, not during this call.
        /// </summary>
        public void StartIntroOutro(float idleDuration, System.Action onComplete)
        {
            StartCoroutine(IntroOutroSequence(idleDuration, onComplete));
        }

        private IEnumerator IntroOutroSequence(float idleDuration, System.Action onComplete)
        {
            _onComplete = onComplete;
            _introComplete = false;
            _outroComplete = false;

            // Trigger the intro
            _animator.SetTrigger(START_INTRO_TRIGGER); 
            
            // Wait for the intro to make its way back out of the intro and into the idle state
            yield return new WaitUntil(() => _introComplete);

            // Wait an idleDuration of seconds or a confirm button press
            float timer = idleDuration;
            // An idleDuration of zero or less skips the wait. A click counts only after the intro
            // has finished, and it is checked on the first idle frame as well.
            while (timer > 0)
            {
                timer -= Time.deltaTime;

                if (Input.GetMouseButtonDown(0))
                {
                    break;
                }
                
                yield return null;
            }

            // Trigger the outro
            _animator.SetTrigger(START_OUTRO_TRIGGER); 
            
            // Wait for the outro to make its way back out of the outro state
            yield return new WaitUntil(() => _outroComplete);

            _onComplete?.Invoke();
        }

        private void OnValidate()
        {
            if (_animator == null)
            {
                return;
            }
            
            if (!_animator.AnimatorHasTrigger(START_INTRO_TRIGGER))
            {
                UnityEngine.Debug.LogWarning(this + " animator is missing a \"StartIntro\" trigger");
            }

            if (!_animator.AnimatorHasTrigger(START_OUTRO_TRIGGER))
            {
                UnityEngine.Debug.LogWarning(this + " animator is missing a \"StartOutro\" trigger");
            }

            // GetBehaviour gives null when the behaviour is absent, and Unity's object-to-bool
            // conversion turns that into false.
            if (!_animator.GetBehaviour<IntroStateMachineBehaviour>())
            {
                UnityEngine.Debug.LogWarning(this + " animator is missing a <IntroStateMachineBehaviour> behaviour");
            }

            if (!_animator.GetBehaviour<OutroStateMachineBehaviour>())
            {
                UnityEngine.Debug.LogWarning(this + " animator is missing a <OutroStateMachineBehaviour> behaviour");
            }
        }

        /// <summary>
        /// Called by IntroStateMachineBehaviour on state exit. It only sets the flag that the
        /// coroutine polls.
        /// </summary>
        public void OnIntroComplete()
        {
            _introComplete = true;
        }

        public void OnOutroComplete()
        {
            _outroComplete = true;
        }
    }
}
