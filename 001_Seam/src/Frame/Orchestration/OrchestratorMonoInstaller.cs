/*
 * Installs the signal bus, then the orchestrator bindings, into this scene's container.
 */
using Zenject;

namespace Frame.Orchestration
{
	public class OrchestratorMonoInstaller : MonoInstaller
	{
		public override void InstallBindings()
		{
			SignalBusInstaller.Install(Container);
			Container.Install<OrchestratorInstaller>();
		}
	}
}
