/*
 * Plays two one-shot clips, instantiates the popup prefab through Zenject, and then waits,
 * completing only when the popup raises OnComplete. While the popup is alive, the win sequence's
 * skip event is forwarded to the popup's Skip. The handler is removed on completion, so later
 * skips no longer reach this task.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;

namespace Raltero.Slots.WinPresentation.Features.FiveOAK
{
    /// <summary>
    /// This class is responsible for Instantiating and playing the Five OAK
    /// Popup animation.
    /// </summary>
    [SPKTask("ShowFiveOAKTask")]
    public class ShowFiveOAKTask : AbstractTask
    {
        private IInstantiator _instatiator;
        private IAudioSources _audioSources;
        private IAudioClipModel _audioClipModel;
        private FiveOAKConfigVO _fiveOakConfigVo;
        private IWinSequenceModel _winSequenceModel;
        private FiveOAKPopupView _popupView;

        [Inject]
        public void Init(IInstantiator instantiator,
                         IAudioClipModel audioClipModel,
                         IAudioSources audioSources,
                         FiveOAKConfigVO fiveOakConfigVo,
                         IWinSequenceModel winSequenceModel)
        {
            _instatiator = instantiator;
            _audioSources = audioSources;
            _audioClipModel = audioClipModel;
            _fiveOakConfigVo = fiveOakConfigVo;
            _winSequenceModel = winSequenceModel;
        }

        public override void Execute()
        {
            _audioSources.SoundEffects.PlayOneShot(_audioClipModel.GetAudioClip(FOAKSFX.FOAKVoiceOver));
            _audioSources.SoundEffects.PlayOneShot(_audioClipModel.GetAudioClip(FOAKSFX.FiveOfAKindSFX));

            _popupView = _instatiator.InstantiatePrefabForComponent<FiveOAKPopupView>(_fiveOakConfigVo.prefab);
            // Subscribing right after instantiation is early enough, because Unity calls the
            // popup's Start, which begins the animation, later than Instantiate returns.
            _popupView.OnComplete += OnComplete;

            _winSequenceModel.SkipEvent += Skip;
        }

        private void OnComplete()
        {
            // Dropped because the popup destroys itself right after raising OnComplete.
            _popupView = null;

            _winSequenceModel.SkipEvent -= Skip;
            Complete();
        }

        private void Skip(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            // Skips before the popup exists or after completion are ignored.
            if (_popupView != null)
            {
                _popupView.Skip();
            }
        }
    }
}
