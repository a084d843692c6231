/*
 * Registers the bootstrap bindings: the orchestration initializer, the initial grand state, and
 * the location utility.
 */
using Zenject;

namespace Raltero.Common.Orchestration
{
	public class BootstrapMonoInstaller : MonoInstaller
	{
		public override void InstallBindings()
		{
            Container.Bind<IInitializable>().To<OrchestrationInitializer>().AsSingle();
            // The INIT state is supplied only when Frame's AppOrchestrator is built.
            Container.BindInstance(Raltero.WelveTro.GrandState.INIT).WhenInjectedInto<Frame.Orchestration.AppOrchestrator>();
            Container.BindInterfacesAndSelfTo<Raltero.Modules.Analytics.LocationUtil>().AsSingle();
        }
	}
}
