/*
 * Sequence task that plays the LastFreeSpin sound effect and instantiates the configured last free
 * spin popup prefab. It completes only when that popup raises OnComplete at the end of its
 * animation, so completion is asynchronous. The popup view destroys itself after raising
 * OnComplete.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.GameFeatures.Freespins
{
    [SPKTask("ShowLastFreeSpinTask")]
    public class ShowLastFreeSpinTask : AbstractTask
    {
        FreeSpinsTransitionsConfigVO _freeSpinsTransitionsConfigVO;
        IInstantiator _instatiator;
        IAudioSources _audioSources;
        IAudioClipModel _audioClipModel;

        [Inject]
        public void Init(IInstantiator instantiator, IAudioSources audioSources, IAudioClipModel audioClipModel, FreeSpinsTransitionsConfigVO freeSpinsTransitionsConfigVO)
        {
            _freeSpinsTransitionsConfigVO = freeSpinsTransitionsConfigVO;
            _instatiator = instantiator;
            _audioClipModel = audioClipModel;
            _audioSources = audioSources;
        }

        public override void Execute()
        {

            _audioSources.SoundEffects.PlayOneShot(_audioClipModel.GetAudioClip(FreeSpinsSFX.LastFreeSpin));

            // The prefab must carry a LastFreeSpinPopupView component; otherwise GetComponent
            // returns null and the subscription below throws.
            var popupView = _instatiator.InstantiatePrefab(_freeSpinsTransitionsConfigVO.LastFreeSpin).GetComponent<LastFreeSpinPopupView>();
            // Subscribing right after instantiation happens before the view's Start fires its
            // trigger, so the completion cannot be missed.
            popupView.OnComplete += Complete;
        }
    }
}
