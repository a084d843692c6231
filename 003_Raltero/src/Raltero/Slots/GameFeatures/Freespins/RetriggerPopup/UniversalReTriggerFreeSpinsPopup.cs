/*
 * Drives the retrigger popup. On Start it plays the retrigger sound and waits for the animator to
 * leave the intro-completed marker state. It then holds for Time seconds with a TimerTween ticked
 * from Update, sets EndRetriggerPopup, and once the outro marker state is exited raises
 * CompletedCallback and destroys itself. The tick delegate carries the timer only while it runs.
 * The audio services arrive through the injected init method, which must run before Start uses
 * them.
 */
using System;
using Between.Unity;
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.Configuration.BigWin;
using Raltero.Slots.GameFeatures.Freespins.IntroPopup.Events;
using Zenject;
using UnityEngine;
using TimerTween = Between.Unity.TimerTween;

namespace Raltero.Slots.GameFeatures.Freespins.RetriggerPopup
{
    public class UniversalReTriggerFreeSpinsPopup : MonoBehaviour
    {
        public TextFieldWrapper freespinsText;
        
        public event Action CompletedCallback;
        private int _freespins = 0;
        
        private Animator _animator;
        
        private Action<float> tick = obj => { };

        private TimerTween timer;
        public float Time { get; set; }

        public int Freespins
        {
            get => _freespins;
            // The text is written only if freespinsText is assigned at the time of setting;
            // otherwise only the stored value changes.
            set
            {
                _freespins = value;
                if (freespinsText != null)
                {
                    freespinsText.text = _freespins.ToString();
                }
            }
        }

        private const string TRIGGER_ENDING = "EndRetriggerPopup";

        private IAudioSources _audioSources;
        private IAudioClipModel _audioClipModel;
        
        [Inject]
        private void init(IAudioSources audioSources, IAudioClipModel audioClipModel)
        {
            _audioSources = audioSources;
            _audioClipModel = audioClipModel;
        }

        public void Update()
        {
            tick(UnityEngine.Time.deltaTime);
        }

        public void Start()
        {
            _animator = GetComponent<Animator>();
            _animator
                .GetBehaviour<UniversalFreeSpinsIntroPopupIntroCompletedEvent>()
                .OnStateExited += OnRetriggerCompleted;

            _audioSources.SoundEffects.PlayOneShot(_audioClipModel.GetAudioClip(FreeSpinsSFX.Retrigger));
        }


        private void OnRetriggerCompleted(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            
            timer = new TimerTween(Time);
            timer.Completed += OnTimerComplete;
            tick = timer.Update;
            timer.Start();
        }


        public void OnTimerComplete(float obj)
        {
            tick = f => { };
            _animator.SetTrigger(TRIGGER_ENDING);

            // The outro hook is added only after the ending trigger is set, and each timer
            // completion adds one more subscription.
            _animator.GetBehaviour<UniversalFreeSpinsIntroPopupOutroCompletedEvent>().OnStateExited += OnOutroCompleted;
        }

        public void OnOutroCompleted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            timer = null;
            // Raised without a null check; the task subscribes before activating the popup.
            CompletedCallback();
            Destroy(gameObject);
        }
    }
}
