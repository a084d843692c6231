/*
 * Binds the restart service as a non-lazy singleton, so it is built at install time, passing the
 * inspector-set minute limits and allowed orchestrator states as constructor arguments.
 */
using Zenject;

namespace Raltero.Modules.RefreshAppService
{
    public class RefreshAppServiceInstaller : MonoInstaller
    {
        public int RestartFromBackgroundMinutes = 60;
        public int ForcedRestartMinutes = 1440;
        public int CheckRestartMinutes = 1;
        public string[] AllowedRestartStates;

        public override void InstallBindings()
        {                     
            Container.Bind<IRefreshAppService>().To<RefreshAppService>().AsSingle().WithArguments(RestartFromBackgroundMinutes, ForcedRestartMinutes, CheckRestartMinutes, AllowedRestartStates).NonLazy();
        }
    }
}
