using Raltero.Slots.MathModel;
using Raltero.Slots.MathModel.Pelvonia;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Parsers;
using Raltero.Slots.Services.SpinService.Signals;
using Zenject;

namespace Raltero.Slots.Pelvonia.Installers
{
    /// <summary>
    /// Binds the remote spin service and the Pelvonia parsers, and declares the raw result signal.
    /// </summary>
    public class High5RemoteSpinServiceInstaller : Installer
    {
        public override void InstallBindings()
        {
            Container.Bind<IInitParser>().To<High5InitParser>().AsSingle();

            Container.BindInterfacesAndSelfTo<SpinService>().AsSingle();
            Container.BindInterfacesAndSelfTo<High5SpinResultParser>().AsSingle();
            // Declared in this container, so the signal is only available within its scope.
            Container.DeclareSignal<RawSpinResultReceivedSignal>();
        }
    }
}
