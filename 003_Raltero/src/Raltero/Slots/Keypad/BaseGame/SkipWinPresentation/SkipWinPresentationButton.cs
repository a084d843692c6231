/*
 * Keypad element that asks the win-sequence model to skip the current win presentation, using the
 * skip behaviour chosen in the inspector, and plays the skip-button sound. All dependencies arrive
 * through the Zenject Init call.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Keypad.BaseGame.SkipWinPresentation
{
    public class SkipWinPresentationButton : BaseButtonElement
    {
        [SerializeField]
        private SkipWinSequenceBehaviour _skipBehaviour = SkipWinSequenceBehaviour.InstantSkip;

        private IWinSequenceModel _winSequenceModel;
        private IAudioClipModel _audioModel;
        private IAudioSource _audioSource;

        [Inject]
        public void Init(IWinSequenceModel winSequenceModel, IAudioClipModel audioModel, IAudioSources audioSources)
        {
            _winSequenceModel = winSequenceModel;

            _audioModel = audioModel;
            _audioSource = audioSources.SoundEffects;
        }

        public void SkipWinPresentation()
        {
            // The skip request is made before the sound is played.
            _winSequenceModel.RequestSkipWinSequence(_skipBehaviour);
            _audioSource.PlayOneShot(_audioModel.GetAudioClip(UserInteractionSFX.SkipButtonTouched.ToString()));
        }

        public override KeypadElementID ID => KeypadElementID.SKIP_WIN_PRESENTATION_BUTTON;
    }
}
