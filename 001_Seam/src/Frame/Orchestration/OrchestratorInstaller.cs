/*
 * Binds AppOrchestrator as one shared instance under its interfaces and own type.
 */
using Zenject;

namespace Frame.Orchestration
{
	public class OrchestratorInstaller : Installer
	{
	    public override void InstallBindings()
		{
			Container.BindInterfacesAndSelfTo<AppOrchestrator>().AsSingle();
		}
	}
}
