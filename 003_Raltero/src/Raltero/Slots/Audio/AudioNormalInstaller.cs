/*
 * Binds the shared audio services into a container. These are the AudioSources and AudioClipModel
 * singletons, AudioRegistration as an IInitializable, and a creation delegate that adds a new
 * AudioSource component to the GameObject passed to the constructor.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Audio
{
    /// <summary>
    /// Standard installer for AudioClipModel and AudioRegistration that should be put into every composite root.
    /// </summary>
    public class AudioNormalInstaller : Installer
    {
        private GameObject _audioSourcesParent;

        public AudioNormalInstaller(GameObject audioSourcesParent)
        {
            _audioSourcesParent = audioSourcesParent;
        }

        public override void InstallBindings()
        {
            Container.BindInterfacesTo<AudioSources>().AsSingle();
            
            Container.BindInterfacesTo<AudioClipModel>().AsSingle();
            // Bound as IInitializable so Zenject runs its Initialize after injection, which loads
            // every bound AudioSet into the clip model.
            Container.Bind<IInitializable>().To<AudioRegistration>().AsSingle();
            
            Container.Bind<AudioSourceCreationMethod>().FromInstance(CreateAudioSource);
        }


        public IAudioSource CreateAudioSource()
        {
            // Each call adds one more AudioSource component to the same GameObject.
            return new AudioSourceWrapper(_audioSourcesParent.AddComponent<AudioSource>());
        }
    }
}
