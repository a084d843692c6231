/*
 * Registers the audio mixer service and a factory for new AudioSource components. The factory adds
 * each new AudioSource to the single _audioSourcesParent GameObject. When _bindDefaultAudioSources
 * is set, AudioSources is also bound and uses the master group name as its default output channel.
 */
using UnityEngine;
using UnityEngine.Audio;
using Zenject;

namespace Frame.AudioManager
{
    public class AudioManagerInstaller : MonoInstaller
    {
        [SerializeField]
        private AudioMixer _gameAudioMixer;

        [SerializeField]
        private string _masterAudioMixerGroupName;

        [SerializeField]
        private string _fxAudioMixerGroupName;

        [SerializeField]
        private string _volumeParamSuffix;

        [SerializeField]
        private bool _bindDefaultAudioSources = true;

        [SerializeField]
        private GameObject _audioSourcesParent;
        
        
        public override void InstallBindings()
        {
            Container
                .BindInterfacesTo<AudioManagerService>()
                .AsSingle()
                .WithArguments(_gameAudioMixer, _masterAudioMixerGroupName, _fxAudioMixerGroupName, _volumeParamSuffix);

            // The delegate is bound as an instance so AudioSources can create sources without
            // referencing this MonoBehaviour directly.
            Container.Bind<AudioSources.AudioSourceCreationMethod>().FromInstance(CreateAudioSource);
        
            if (_bindDefaultAudioSources)
                Container.BindInterfacesTo<AudioSources>().AsSingle().WithArguments(_masterAudioMixerGroupName);
        }

        private AudioSource CreateAudioSource()
        {
            // Each call adds one more AudioSource component to the same parent object rather than
            // creating a new GameObject.
            return _audioSourcesParent.AddComponent<AudioSource>();
        }
    }
}
