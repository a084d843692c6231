/*
 * Adds to the base audio manager bindings one shared GrandAudioSources and one MusicController.
 * The controller is reachable only through its interfaces and receives the music entries set in
 * the Inspector.
 */
using Frame.AudioManager;
using Zenject;

namespace Raltero.Modules.Audio
{
    public class AudioInstaller : AudioManagerInstaller
    {
        [UnityEngine.SerializeField] private MusicController.MusicEntry[] _musicEntries;
        
        public override void InstallBindings()
        {
            base.InstallBindings();
            Container.BindInterfacesAndSelfTo<GrandAudioSources>().AsSingle();
            Container.BindInterfacesTo<MusicController>().AsSingle().WithArguments(_musicEntries);
        }
    }
}
