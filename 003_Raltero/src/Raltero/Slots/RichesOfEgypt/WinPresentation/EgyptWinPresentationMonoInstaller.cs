/*
 * Binds the config as a single instance under its interfaces, so Zenject runs its Initialize, and
 * exposes the inspector-assigned big-win voice-over provider under the "BigWin" id.
 */
using Raltero.Slots.Audio;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.RichesOfEgypt.WinPresentation
{
    public class EgyptWinPresentationMonoInstaller : MonoInstaller
    {
        [SerializeField] private RandomAudioClipProvider bigWinVoiceOvers;

        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<EgyptWinPresentationConfig>().AsSingle();
            Container.Bind<RandomAudioClipProvider>().WithId("BigWin").FromInstance(bigWinVoiceOvers);
        }
    }
}
