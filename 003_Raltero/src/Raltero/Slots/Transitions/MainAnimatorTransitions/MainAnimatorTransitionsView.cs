/*
 * Unity view that drives the main game Animator and its music and sound effects through the game's
 * major transitions. Requests from the presentation model set Animator triggers, and state machine
 * behaviours on the Animator report state entry and exit back here. When the intro, bonus, and
 * free-spins intro or outro states exit, the view calls the model's Notify methods, which run the
 * requester's callback. The model's events are hooked at injection and the behaviours in Start,
 * and OnDestroy removes both. When the injected AudioOnlyFromAnimation flag is true, the view
 * plays no audio of its own; triggers and notifications still happen.
 */
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.Transitions.MainAnimatorTransitions.TransitionEvents;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Transitions.MainAnimatorTransitions
{
    public class MainAnimatorTransitionsView : MonoBehaviour
    {
        /// <summary>
        /// Each name must match a trigger parameter in the Animator Controller used by animator.
        /// </summary>
        const string TRIGGER_GAME_INTRO            = "TriggerGameIntro";
        const string TRIGGER_ANTICIPATION          = "TriggerAnticipation";
        const string TRIGGER_BONUS                 = "TriggerBonus";
        const string TRIGGER_FREE_SPINS_OUTRO      = "TriggerFreeSpinsOutro";
        const string TRIGGER_FREE_SPINS_INTRO      = "TriggerFreeSpinsIntro";
        const string TRIGGER_IDLE                  = "TriggerIdle";

        /// <summary>
        /// Set in the inspector; triggers are set on this Animator, and behaviour lookups are made
        /// on it.
        /// </summary>
        [SerializeField]
        private Animator animator;
        
        /// <summary>
        /// Kept so state handlers can call its Notify methods and OnDestroy can unsubscribe.
        /// </summary>
        private IMainAnimatorTransitionsPM _transitionsPm;
        private IAudioSources _audioSources;
        private IAudioClipModel _audioClipModel;
        /// <summary>
        /// When true, every audio branch in this view is skipped.
        /// </summary>
        private bool _audioOnlyFromAnimation;

        /// <summary>
        /// Runs on injection and hooks all six model events. The id-tagged bool binding must exist
        /// in the container, or injection fails.
        /// </summary>
        [Inject]
        public void Init(IMainAnimatorTransitionsPM transitionsPm,
                IAudioSources audioSources,
                IAudioClipModel audioClipModel,
                [Inject(Id="AudioOnlyFromAnimation")] bool audioOnlyFromAnimation)
        {
            _transitionsPm = transitionsPm;
            _transitionsPm.GameIntroRequested += OnGameIntroRequested;
            _transitionsPm.AnticipationRequested += OnAnticipationRequested;
            _transitionsPm.IdleTriggered += OnIdleTriggered;
            _transitionsPm.BonusTriggered += OnBonusTriggered;
            _transitionsPm.FreeSpinsIntroTriggered += OnFreeSpinsIntroTriggered;
            _transitionsPm.FreeSpinsOutroTriggered += OnFreeSpinsOutroTriggered;
            
            _audioSources = audioSources;
            _audioClipModel = audioClipModel;
            _audioOnlyFromAnimation = audioOnlyFromAnimation;
        }

        private void Start()
        {
            // A state exit reported before Start has run finds no handler attached.
            SubscribeToMechanimEvents();
        }

        private void OnGameIntroRequested()
        {
            // A trigger stays set until a transition in the Animator consumes it.
            animator.SetTrigger(TRIGGER_GAME_INTRO);
            if (!_audioOnlyFromAnimation)
            {
                // PlayOneShot plays the title over whatever the music source is playing, without
                // replacing its clip.
                _audioSources.Music.PlayOneShot(_audioClipModel.GetAudioClip(GameTransitionSFX.OpeningTitle));
            }
        }

        /// <summary>
        /// Runs when a state carrying GameIntroCompletedEvent is exited.
        /// </summary>
        private void OnGameIntroCompleted(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            this.PlayBackgroundMusic();
            // Base music is started before the requester's callback runs, so anything the callback
            // starts already has music under it.
            _transitionsPm.NotifyGameIntroCompleted();
        }

        /// <summary>
        /// Anticipation and idle have no completion path back to the model.
        /// </summary>
        private void OnAnticipationRequested()
        {
            animator.SetTrigger(TRIGGER_ANTICIPATION);
        }

        private void OnIdleTriggered()
        {
            animator.SetTrigger(TRIGGER_IDLE);
        }

        private void OnBonusTriggered()
        {
            if (!_audioOnlyFromAnimation)
            {
                // Assigning the clip and calling Play replaces whatever the music source was
                // playing.
                _audioSources.Music.clip = _audioClipModel.GetAudioClip(GameTransitionSFX.FreeSpinsIntro);
                _audioSources.Music.Play();
            }
            animator.SetTrigger(TRIGGER_BONUS);
        }

        /// <summary>
        /// Runs on exit from a FreeSpinsBonusCompletedEvent state and releases the bonus requester.
        /// </summary>
        private void OnBonusCompleted(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            _transitionsPm.NotifyBonusCompleted();
        }

        /// <summary>
        /// Runs on entry to that same state, so the wheel-spinning sound marks the start of the
        /// state whose exit completes the bonus.
        /// </summary>
        private void OnWheelSpinStarted(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            if (!_audioOnlyFromAnimation)
            {
                _audioSources.SoundEffects.PlayOneShot(_audioClipModel.GetAudioClip(FreeSpinsSFX.WheelSpinning));
            }
        }

        private void OnFreeSpinsIntroTriggered()
        {
            if (!_audioOnlyFromAnimation)
            {
                // Starts the BonusBackground clip on the music source before the free-spins intro
                // trigger is set.
                _audioSources.Music.clip = _audioClipModel.GetAudioClip(GameTransitionSFX.BonusBackground);
                _audioSources.Music.Play();
            }
			animator.SetTrigger(TRIGGER_FREE_SPINS_INTRO);
        }

        /// <summary>
        /// Exit from a FreeSpinsIntroCompletedEvent state releases the free-spins intro requester.
        /// </summary>
        private void OnFreeSpinsIntroCompleted(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            _transitionsPm.NotifyFreeSpinsIntroCompleted();
        }

        /// <summary>
        /// No audio is played here; the outro music starts when the outro state is entered.
        /// </summary>
        private void OnFreeSpinsOutroTriggered()
        {
			animator.SetTrigger(TRIGGER_FREE_SPINS_OUTRO);
        }

        /// <summary>
        /// Runs on entry to a FreeSpinsOutroStartedEvent state.
        /// </summary>
        private void OnFreeSpinsOutroStarted(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            if (!_audioOnlyFromAnimation)
            {
                _audioSources.Music.clip = _audioClipModel.GetAudioClip(GameTransitionSFX.FreeSpinsOutro);
                // The outro clip plays once rather than looping.
                _audioSources.Music.loop = false;
                _audioSources.Music.Play();
            }
        }

        /// <summary>
        /// Runs when the outro state is exited: the looping base music comes back, then the
        /// presentation model is notified.
        /// </summary>
        private void OnFreeSpinsOutroCompleted(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            this.PlayBackgroundMusic();
            _transitionsPm.NotifyFreeSpinsOutroCompleted();
        }

        /// <summary>
        /// Plays the wheel-intro sound once on the effects source; as a one-shot it can overlap
        /// other effects.
        /// </summary>
        private void OnFreeSpinsBonusWheelIntroEvent(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            if (!_audioOnlyFromAnimation)
            {
                _audioSources.SoundEffects.PlayOneShot(_audioClipModel.GetAudioClip(FreeSpinsSFX.WheelIntro));
            }
        }
        /// <summary>
        /// Same pattern as the wheel intro, run on entry to the wheel-outro state.
        /// </summary>
        private void OnFreeSpinsBonusWheelOutroEvent(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            if (!_audioOnlyFromAnimation)
            {
                _audioSources.SoundEffects.PlayOneShot(_audioClipModel.GetAudioClip(FreeSpinsSFX.WheelOutro));
            }
        }

        /// <summary>
        /// GetBehaviours returns every matching state machine behaviour in the controller, so a
        /// type placed on several states has each instance hooked. In all, eight handlers go to
        /// seven behaviour types; states carrying none of these types report nothing here.
        /// </summary>
        private void SubscribeToMechanimEvents()
        {
            foreach (GameIntroCompletedEvent introCompletedEvent in animator.GetBehaviours<GameIntroCompletedEvent>())
            {
                introCompletedEvent.OnStateExited += OnGameIntroCompleted;
            }
            
            foreach (FreeSpinsBonusCompletedEvent bonusCompletedEvent in animator.GetBehaviours<FreeSpinsBonusCompletedEvent>())
            {
                // One behaviour type serves two handlers: entry plays the wheel-spin sound, and
                // exit completes the bonus.
                bonusCompletedEvent.OnStateExited += OnBonusCompleted;
                bonusCompletedEvent.OnStateEntered += OnWheelSpinStarted;
            }
            
            foreach (FreeSpinsIntroCompletedEvent freeSpinsIntroCompletedEvent in animator.GetBehaviours<FreeSpinsIntroCompletedEvent>())
            {
                freeSpinsIntroCompletedEvent.OnStateExited += OnFreeSpinsIntroCompleted;
            }
            
            foreach (FreeSpinsOutroCompletedEvent freeSpinsIntroCompletedEvent in animator.GetBehaviours<FreeSpinsOutroCompletedEvent>())
            {
                // Exit from the outro-completed state restores base music and then releases the
                // outro requester.
                freeSpinsIntroCompletedEvent.OnStateExited += OnFreeSpinsOutroCompleted;
            }
            
            foreach (FreeSpinsOutroStartedEvent freeSpinsOutroStartedEvent in animator.GetBehaviours<FreeSpinsOutroStartedEvent>())
            {
                freeSpinsOutroStartedEvent.OnStateEntered += OnFreeSpinsOutroStarted;
            }
            foreach (FreeSpinsBonusWheelIntroEvent eventStart in animator.GetBehaviours<FreeSpinsBonusWheelIntroEvent>())
            {
                eventStart.OnStateEntered += OnFreeSpinsBonusWheelIntroEvent;
            }
            foreach (FreeSpinsBonusWheelOutroEvent eventStart in animator.GetBehaviours<FreeSpinsBonusWheelOutroEvent>())
            {
                eventStart.OnStateEntered += OnFreeSpinsBonusWheelOutroEvent;
            }
        }
        
        /// <summary>
        /// Removes each handler attached in SubscribeToMechanimEvents. Any handler added there
        /// needs its removal here, or the behaviours keep calling into this destroyed view.
        /// </summary>
        private void UnsubscribeFromMechanimEvents()
        {
            foreach (GameIntroCompletedEvent introCompletedEvent in animator.GetBehaviours<GameIntroCompletedEvent>())
            {
                introCompletedEvent.OnStateExited -= OnGameIntroCompleted;
            }
            
            foreach (FreeSpinsBonusCompletedEvent bonusCompletedEvent in animator.GetBehaviours<FreeSpinsBonusCompletedEvent>())
            {
                bonusCompletedEvent.OnStateExited -= OnBonusCompleted;
                bonusCompletedEvent.OnStateEntered -= OnWheelSpinStarted;
            }
            
            foreach (FreeSpinsIntroCompletedEvent freeSpinsIntroCompletedEvent in animator.GetBehaviours<FreeSpinsIntroCompletedEvent>())
            {
                freeSpinsIntroCompletedEvent.OnStateExited -= OnFreeSpinsIntroCompleted;
            }
            
            foreach (FreeSpinsOutroStartedEvent freeSpinsOutroStartedEvent in animator.GetBehaviours<FreeSpinsOutroStartedEvent>())
            {
                freeSpinsOutroStartedEvent.OnStateEntered -= OnFreeSpinsOutroStarted;
            }
            
            foreach (FreeSpinsOutroCompletedEvent freeSpinsIntroCompletedEvent in animator.GetBehaviours<FreeSpinsOutroCompletedEvent>())
            {
                freeSpinsIntroCompletedEvent.OnStateExited -= OnFreeSpinsOutroCompleted;
            }
            foreach (FreeSpinsBonusWheelIntroEvent eventStart in animator.GetBehaviours<FreeSpinsBonusWheelIntroEvent>())
            {
                eventStart.OnStateEntered -= OnFreeSpinsBonusWheelIntroEvent;
            }
            foreach (FreeSpinsBonusWheelOutroEvent eventStart in animator.GetBehaviours<FreeSpinsBonusWheelOutroEvent>())
            {
                eventStart.OnStateEntered -= OnFreeSpinsBonusWheelOutroEvent;
            }
        }

        /// <summary>
        /// Unhooking from the model stops its events from reaching handlers on a destroyed object.
        /// </summary>
        private void OnDestroy()
        {
            _transitionsPm.GameIntroRequested -= OnGameIntroRequested;
            _transitionsPm.AnticipationRequested -= OnAnticipationRequested;
            _transitionsPm.IdleTriggered -= OnIdleTriggered;
            _transitionsPm.BonusTriggered -= OnBonusTriggered;
            _transitionsPm.FreeSpinsIntroTriggered -= OnFreeSpinsIntroTriggered;
            _transitionsPm.FreeSpinsOutroTriggered -= OnFreeSpinsOutroTriggered;
            UnsubscribeFromMechanimEvents();
        }

        /// <summary>
        /// Sets loop for the base music; it stays set for later clips on the music source until
        /// the free-spins outro clears it.
        /// </summary>
        void PlayBackgroundMusic()
        {
            // With the flag set, nothing changes, so the current clip and loop setting remain.
            if (!_audioOnlyFromAnimation)
            {
                _audioSources.Music.clip = _audioClipModel.GetAudioClip(GameTransitionSFX.BaseBackground);
                _audioSources.Music.loop = true;
                _audioSources.Music.Play();
            }
        }
    }
}
