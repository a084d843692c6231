/*
 * Binds IGiftService to a single shared GiftService instance for injection.
 */
using Zenject;

namespace Raltero.Modules.Gift
{
    public class GiftInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<IGiftService>().To<GiftService>().AsSingle();
        }
    }
}
