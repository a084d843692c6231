/*
 * Scene installer that hands its serialized clip map, keyed by GameTransitionSFX, to
 * TransitionsInstaller.
 */
using Raltero.Slots.Audio;
using Zenject;
using static Raltero.Slots.Audio.AudioMapUtils;

namespace Raltero.Slots.Transitions
{
    public class TransitionsMonoInstaller : MonoInstaller
    {
        [Audio.EnumSFX(typeof(GameTransitionSFX))]
        [UnityEngine.SerializeField] private AudioClipMap sounds;

        public override void InstallBindings()
        {
            // The map is passed as the installer's extra constructor argument.
            Container.Install<TransitionsInstaller>(new object[] {sounds});
        }
    }
}
