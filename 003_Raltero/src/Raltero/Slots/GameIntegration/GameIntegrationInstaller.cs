/*
 * Zenject scene installer that hands all of its bindings to GameIntegrationNormalInstaller, so
 * those bindings live in a plain, non-MonoBehaviour installer.
 */
using Raltero.Slots.GameIntegration.Dispatcher;
using Raltero.Slots.GameIntegration.Handler;
using Raltero.Slots.GameIntegration.Model;
using Zenject;

namespace Raltero.Slots.GameIntegration
{
    public class GameIntegrationInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Install<GameIntegrationNormalInstaller>();
        }
    }
}
