/*
 * Binds IWinPresentationScheduler to a single shared WinPresentationScheduler, which Zenject
 * creates the first time it is resolved.
 */
using Zenject;

namespace Raltero.Slots.WinPresentation.System
{
    public class WinPresentationMonoInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<IWinPresentationScheduler>().To<WinPresentationScheduler>().AsSingle();
        }
    }
}
