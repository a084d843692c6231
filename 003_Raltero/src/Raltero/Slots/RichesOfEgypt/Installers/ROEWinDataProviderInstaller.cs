/*
 * Binds ISessionWinDataProvider to EgyptSessionWinProvider as a single shared instance, so every
 * consumer injected with the interface receives the same provider.
 */
using Raltero.Slots.RichesOfEgypt.Service;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.RichesOfEgypt.Installers
{
    public class ROEWinDataProviderInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<ISessionWinDataProvider>().To<EgyptSessionWinProvider>().AsSingle();
        }
    }
}
