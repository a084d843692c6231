/*
 * Registers a configuration installer under the name RocknReel whose InstallBindings adds nothing
 * to the container.
 */
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using Raltero.Slots.Installers;
using Zenject;

namespace Raltero.Slots.RocknReel
{
    [SPKConfigurationInstallerName("RocknReel")]
    public class RocknReelModuleInstaller : SPKConfigurationInstaller
    {
        public override void InstallBindings()
        {
        }
    }
}
