using System;
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.Dond.Config;
using Raltero.Slots.GameFeatures.Dond.Controllers;
using TMPro;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Dond.Views
{
    /// <summary>
    ///     Mini game case view controller.
    /// </summary>
    public class MiniGameCaseView : MonoBehaviour
    {
        private const string REVEAL = "Reveal";

        [SerializeField] private Animator _animator;
        [SerializeField] private TMP_Text _numberText;
        [SerializeField] private TMP_Text _multiplierText;
        [SerializeField] private string _format = "{0}x";
        [SerializeField] private BonusSpotlightView _caseSpotLight;

        public DondConfig.Rating Rating;
        public DondConfig.Duration Duration;

        private enum TypeReveal
        {
            NORMAL,
            SLOW,
            TWO_STAGE
        }

        /// <summary>
        /// Passed to the animator's "Type" integer: 0 normal, 1 slow, 2 two-stage.
        /// </summary>
        private TypeReveal RevealType;

        private bool _playSound = true;
        private int _number;
        private int _multiplier;
        private bool _selected;
        private Action<MiniGameCaseView> _onRevealComplete;

        private DondConfig _dondConfig;
        private IAudioSources _audioSources;
        private DondMiniGameController _dondMiniGameController;

        /// <summary>
        ///     Gets or sets a value indicating whether this
        ///     <see cref="Raltero.Slots.GameFeatures.Dond.Views.MiniGameCaseView" /> should play its sounds.
        /// </summary>
        /// <value><c>true</c> if should play crowd sound; otherwise, <c>false</c>.</value>
        public bool ShouldPlayCrowdSound
        {
            get { return _playSound; }
            set { _playSound = value; }
        }

        [Inject]
        private void Init(DondConfig dondConfig, IAudioSources audioSources, DondMiniGameController dondMiniGameController)
        {
            _dondConfig = dondConfig;
            _audioSources = audioSources;
            _dondMiniGameController = dondMiniGameController;
        }

        /// <summary>
        ///     Gets the number.
        /// </summary>
        /// <value>The number.</value>
        public int Number
        {
            get { return _number; }
            // Stores the number and writes it as plain text to the label.
            private set { _numberText.text = (_number = value) + ""; }
        }

        /// <summary>
        ///     Gets or set the multiplier.
        /// </summary>
        /// <value>The multiplier.</value>
        public int Multiplier
        {
            get { return _multiplier; }
            // Init uses -1 as the default, which the label then shows as "-1x" until a real
            // multiplier is set.
            set { _multiplierText.text = string.Format(_format, _multiplier = value); }
        }

        /// <summary>
        ///     Gets or set if the case is selected.
        /// </summary>
        /// <value><c>true</c> if selected; otherwise, <c>false</c>.</value>
        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        /// <summary>
        ///     Gets or set the case spot light.
        /// </summary>
        /// <value>The case spot light.</value>
        public BonusSpotlightView SpotLight
        {
            get { return _caseSpotLight; }
            set { _caseSpotLight = value; }
        }

        /// <summary>
        ///     Init the case.
        /// </summary>
        /// <param name="number">Number.</param>
        public void Init(int number, int multiplier = -1)
        {
            Number = number;
            Multiplier = multiplier;
            Selected = false;
            RevealType = TypeReveal.NORMAL;
        }

        /// <summary>
        ///     Randomly sets reveal
        /// </summary>
        public void RandomizeReveal()
        {
            // Upper bound is exclusive, so one of the three reveal types is chosen at random.
            RevealType = (TypeReveal)UnityEngine.Random.Range(0, 3);
        }

        /// <summary>
        ///     Shows reveal animation using the current reveal type.
        /// </summary>
        /// <param name="onComplete">On reveal complete.</param>
        public void Reveal(Action<MiniGameCaseView> onComplete)
        {
            var hasPayload = false;
            _onRevealComplete = onComplete;

            foreach (var state in _animator.GetBehaviours<AnimationStateEvent>())
            {
                if (state.PayLoad != REVEAL) continue;
                hasPayload = true;
                state.StateExit += RevealComplete;
            }

            if (!hasPayload)
                throw new Exception(_animator.name + " animator is missing an AnimationStateEvent with a pay-load of Reveal");
            // The type has to be set before the trigger so the transition picks the matching
            // reveal branch.
            _animator.SetInteger("Type", (int)RevealType);
            _animator.SetTrigger(REVEAL);
        }

        private void RevealComplete(AnimationStateEvent state)
        {
            foreach (var e in _animator.GetBehaviours<AnimationStateEvent>())
            {
                if (e.PayLoad == state.PayLoad) e.StateExit -= RevealComplete;
            }

            if (_onRevealComplete != null) _onRevealComplete(this);
        }

        /// <summary>
        /// Unity calls this only when press and release hit the same collider, so a drag off the
        /// case does not select it.
        /// </summary>
        private void OnMouseUpAsButton()
        {
            _dondMiniGameController.SelectCase(this);
        }

        /// <summary>
        ///     Plays sound open sound.
        /// </summary>
        public void PlayOpenSound()
        {
            var caseOpeningSound = _dondConfig.OpenCaseSound(Rating, Duration);

            // A missing clip from the config is skipped, and ShouldPlayCrowdSound also mutes the
            // open sound.
            if (caseOpeningSound && _playSound) _audioSources.SoundEffects.PlayOneShot(caseOpeningSound);
        }

        /// <summary>
        ///     Plays crowd sound.
        /// </summary>
        public void PlayCrowdSound()
        {
            var caseCrowdReactionSound = _dondConfig.CrowdReaction(Rating);

            if (caseCrowdReactionSound && _playSound) _audioSources.SoundEffects.PlayOneShot(caseCrowdReactionSound);
        }
    }
}
