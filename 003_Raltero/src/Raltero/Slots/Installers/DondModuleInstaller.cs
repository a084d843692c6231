/*
 * Registers this module's bindings with the Zenject container when a master installer calls its
 * InstallBindings: the serialized config, a nested spin-service installer and a balance roll-up
 * skip controller.
 */
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using Raltero.Slots.GameFeatures.Dond.Config;
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameFeatures.Dond.Installers;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Installers
{
    [SPKConfigurationInstallerName("Deal Or No Deal")]
    public class DondModuleInstaller : SPKConfigurationInstaller
    {
        [SerializeField]
        private DondConfig _dondConfig;

        public override void InstallBindings()
        {
            UnityEngine.Debug.Log("Installing bindings");
            // The instantiator is set on the config before the config is bound, so anything
            // resolving DondConfig gets an object that already carries it.
            _dondConfig.Instantiator = Container.Resolve<IInstantiator>();
            Container.BindInstance(_dondConfig).AsSingle();
            Container.Install<DondSpinServiceInstaller>();
            Container.BindInterfacesAndSelfTo<DONDSkipBalanceRollUp>().AsSingle();
        }
    }
}
