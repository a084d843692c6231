/*
 * Zenject installer that binds the config instance passed to its constructor and one shared
 * FlyingTokenController, resolvable by its own type and by each interface it implements.
 */
using Raltero.Slots.GameFeatures.FlyingToken.Controllers;
using Raltero.Slots.GameFeatures.FlyingTokens.Models;
using Zenject;

namespace Raltero.Slots.GameFeatures.FlyingTokens
{
    public class FlyingTokenInstaller : Installer
    {
        private readonly FlyingTokenConfig _config;
    
        public FlyingTokenInstaller (FlyingTokenConfig config)
        {
            _config = config;
        }

        public override void InstallBindings()
        {
            Container.Bind<FlyingTokenConfig>().FromInstance(_config);
            Container.BindInterfacesAndSelfTo<FlyingTokenController>().AsSingle();
        }
    }
}
