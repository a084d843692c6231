/*
 * Popup that shows a free-spins multiplier and count, then closes itself once its animations
 * finish. Start hooks the exit of the intro state to one of two paths: a hold timer built from
 * Time, or a roll-up that counts the displayed spins from 0 up to Freespins. Both paths end in
 * OnTimerComplete, which fires the ending trigger and waits for the outro state to exit. It then
 * raises CompletedCallback and destroys the popup. Per-frame work runs through the tick delegate,
 * which is swapped between a no-op, the timer and the roll-up, so Update needs no state checks.
 */
using Between.Unity;
using Scripts.Raltero.Slots.Animation;
using UnityEngine;
using Zenject;
using TMPro;
using Raltero.Slots.GameFeatures.Freespins.IntroPopup.Events;

using Raltero.Slots.Animation;
using Raltero.Slots.Audio;

using System;

namespace Raltero.Slots.GameFeatures.Freespins.IntroPopup
{
    public class UniversalFreeSpinsIntroPopup : MonoBehaviour
    {
        private const string TRIGGER_ENDING = "EndIntroPopup";

        [SerializeField]
        private float _interval = 0.2f;
        public TextFieldWrapper multiplierText;
        public TextFieldWrapper freespinsText;

        private int _multiplier;
        public int Multiplier
        {
            set
            {
                _multiplier = value;
                if (multiplierText != null)
                {
                    multiplierText.text = $"{_multiplier}x";
                }
            }
            get => _multiplier;
        }

        private int _freespins;
        public int Freespins
        {
            set
            {
                _freespins = value;
                if (freespinsText != null)
                {
                    // With roll-up on, the text shows "0" until the roll-up starts, but the target
                    // is still stored for StartRollUp.
                    freespinsText.text = _rollUp ? "0" : _freespins.ToString();
                }
            }
            get => _freespins;
        }

        /// <summary>
        /// Shares the _freespins field with Freespins, so during a roll-up Freespins returns the
        /// value currently shown rather than the target.
        /// </summary>
        private int RollingFreeSpins
        {
            set
            {
                _freespins = value;
                if (freespinsText != null)
                {
                    freespinsText.text = _freespins.ToString();
                }
            }
            get => _freespins;
        }

        private Animator _animator;
        private TimerTween timer;
        private IntTween rollUpTween;

        [SerializeField]
        private bool _rollUp;
        [SerializeField]
        private EaseType _easeType;

        [SerializeField]
        private AudioClip _audioClip;

        [InjectOptional]
        private IAudioSources _audioSources;

        [InjectOptional]
        private IAudioSource _audioSource;

        public event Action CompletedCallback;


        /// <summary>
        /// A no-op by default, so Update does nothing before the intro ends or after the hold
        /// finishes.
        /// </summary>
        private Action<float> tick= delegate (float obj) { };

        /// <summary>
        /// Hold time handed to the TimerTween; it must be set before the intro state exits.
        /// </summary>
        public float Time { get; set; }

        public void Update()
        {
            tick(UnityEngine.Time.deltaTime);
        }

        public void Start()
        {
            _animator = GetComponent<Animator>();
            var introEvent = _animator.GetBehaviour<UniversalFreeSpinsIntroPopupIntroCompletedEvent>();
            if(!_rollUp)
            {
                introEvent.OnStateExited += OnIntroCompleted;
            }
            else
            {
                introEvent.OnStateExited += StartRollUp;
            }

            // An independent source replaces any injected one only when both a clip and the audio
            // sources service are present.
            if (_audioClip && _audioSources != null) 
            { 
                _audioSource = _audioSources.GetIndependentAudioSource();
            }
        }

        void OnIntroCompleted(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            timer = new TimerTween(Time);
            timer.Completed += OnTimerComplete;
            tick = timer.Update;
            timer.Start();
        }
        public void OnTimerComplete(float obj)
        {
            // Resetting tick stops the finished timer or tween from being updated further.
            tick = delegate (float f) { };

            _animator.SetTrigger(TRIGGER_ENDING);

            var outroCompleted = _animator.GetBehaviour<UniversalFreeSpinsIntroPopupOutroCompletedEvent>();
            outroCompleted.OnStateExited += OnOutroCompleted;
        }

        public void OnOutroCompleted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            timer = null;

            // Invoked without a null check, so a caller must subscribe before the outro ends.
            CompletedCallback();

            Destroy(gameObject);
        }

        private void RollUpdate(float deltaTime)
        {
            rollUpTween.Update(deltaTime);
            // Sound plays only when the shown number changes, not on every frame.
            if (rollUpTween.Value != RollingFreeSpins)
            {
                RollingFreeSpins = rollUpTween.Value;
                if (_audioSource != null && _audioClip != null) 
                {
                    _audioSource.PlayOneShot(_audioClip);
                }
            }
        }

        private void StartRollUp(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            // Runs for _interval seconds per spin. Example: 0.2 with 10 spins gives a 2 s tween
            // from 0 to 10, with the ease type shaping how the steps are spaced.
            rollUpTween = new IntTween(0, _freespins, _interval * _freespins, EaseMap.EaseFunc(_easeType));
            rollUpTween.Completed += OnTimerComplete;
            tick = RollUpdate;
            rollUpTween.Start();
        }
    }
}
