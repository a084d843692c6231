/*
 * Inspector-facing installer that wraps its serialized sound map in a FiveOAKConfigVO, with null
 * as the second argument, and installs FiveOakInstaller with it.
 */
using Raltero.Slots.Audio;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.FiveOAK
{
    public class FiveOakMonoInstaller : MonoInstaller
    {
        [UnityEngine.SerializeField, EnumSFX(typeof(FOAKSFX))]
        private AudioClipMap sound;

        public override void InstallBindings()
        {
            Container.Install<FiveOakInstaller>(new object[] { new FiveOAKConfigVO(sound, null) });
        }
    }
}
