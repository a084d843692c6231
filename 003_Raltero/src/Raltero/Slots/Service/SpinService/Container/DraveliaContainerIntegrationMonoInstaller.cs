/*
 * Zenject installer for the spin service. It binds the init and spin-result parsers to their Slots
 * implementations, binds one SpinService under all its interfaces and its own type, and declares
 * RawSpinResultReceivedSignal for use through the signal bus.
 */
using Zenject;
using Raltero.Slots.MathModel;
using Raltero.Slots.Services.SpinService.Parsers;
using Raltero.Slots.Services.SpinService.Signals;


namespace Raltero.Slots.Service.SpinService.Container
{
    public class DraveliaContainerIntegrationMonoInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<IInitParser>().To<SlotsInitParser>().AsSingle();
            Container.BindInterfacesAndSelfTo<Raltero.Slots.Services.SpinService.SpinService>().AsSingle();
            Container.Bind<ISpinResultParser>().To<SlotsSpinResultParser>().AsSingle();
            Container.DeclareSignal<RawSpinResultReceivedSignal>();
        }
    }

}
