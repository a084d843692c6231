/*
 * Registers CharacterItemEffectPM as one shared instance, bound under its own type and every
 * interface.
 */
using Zenject;

namespace JackpotBoogie
{
    public class CharacterItemEffectInstaller : MonoInstaller<CharacterItemEffectInstaller>
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<CharacterItemEffectPM>().AsSingle();
        }
    }
}
