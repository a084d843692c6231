/*
 * Binds one shared GamePauseService instance to every interface it implements, so the pause model,
 * the pause service and IDisposable all resolve to it.
 */
using Raltero.Slots.GameIntegration.Dispatcher;
using Raltero.Slots.GameIntegration.Handler;
using Raltero.Slots.GameIntegration.Model;
using Zenject;

namespace Raltero.Slots.GameIntegration
{
    public class GameIntegrationNormalInstaller : Installer
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesTo<GamePauseService>().AsSingle();
        }
    }
}
