/*
 * Binds the default spin service, its parser, a raw-result signal and init-parser postprocessors.
 */
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Parser;
using Raltero.Slots.MathModel.PostProcessors;
using Raltero.Slots.Services.SpinService.Parsers;
using Raltero.Slots.Services.SpinService.Signals;
using Zenject;

namespace Raltero.Slots.Services.SpinService.Installers
{
    public class DefaultSpinServiceInstaller : Installer
    {
        public override void InstallBindings()
        {
            Container.Bind<ISpinService>().To<SpinService>().AsSingle();
            // Resolvable by the concrete type and by each interface it implements, all sharing one
            // instance.
            Container.BindInterfacesAndSelfTo<SlotsSpinResultParser>().AsSingle();
            Container.DeclareSignal<RawSpinResultReceivedSignal>();

            // With two bindings on one contract, injecting a list yields both; a single-instance
            // resolve fails.
            Container.Bind<IInitParserPostprocessor>().To<MysterySymbolsInitParser>().AsSingle();
            Container.Bind<IInitParserPostprocessor>().To<MTFInitParser>().AsSingle();
        }
    }
}
