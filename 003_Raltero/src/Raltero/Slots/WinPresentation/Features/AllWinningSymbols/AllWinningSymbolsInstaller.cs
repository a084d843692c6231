/*
 * Inspector-facing Zenject installer that wraps its two serialized audio fields in a config object
 * and installs the plain installer with that object as its extra argument.
 */
using Raltero.Slots.Audio;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.AllWinningSymbols
{
    public class AllWinningSymbolsInstaller : MonoInstaller
    {
        [UnityEngine.SerializeField] private RandomAudioClipProvider VoiceOverSounds;

        [UnityEngine.SerializeField, EnumSFX(typeof(AllWinningSymbolsSFX))]
        private AudioClipMap sfx;

        public override void InstallBindings()
        {
            Container.Install<AllWinningSymbolsNormalInstaller>(new object[] { new AllWinningSymbolsConfigVO(VoiceOverSounds, sfx) });
        }
    }
}
