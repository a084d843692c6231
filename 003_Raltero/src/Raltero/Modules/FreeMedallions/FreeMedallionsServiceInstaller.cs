/*
 * Builds the free-medallion key bundle from inspector strings and binds FreeMedallionsService as
 * one shared instance under all its interfaces. The bundle is supplied as a constructor argument,
 * and the service's other dependencies come from the container.
 */
using Zenject;
using UnityEngine;

namespace Raltero.Modules.FreeMedallions
{
    public class FreeMedallionsServiceInstaller : MonoInstaller<FreeMedallionsServiceInstaller>
    {
        [SerializeField]
        private string _configKey;
        [SerializeField]
        private string _lastCollectionDateKey;
        [SerializeField]
        private string _locationsClaimedKey;
        [SerializeField]
        private string _ftueGiftIdKey;
        [SerializeField]
        private string _notificationKey;
        [SerializeField]
        private string _ftueLocationName;
        
        public override void InstallBindings()
        {
            // Every parameter is a string, so arguments must follow the constructor's order
            // exactly; swapping two would still compile and make the service read the wrong keys.
            FreeMedallionsServiceConfig freeMedallionsServiceConfig = new FreeMedallionsServiceConfig(
                _configKey,
                _lastCollectionDateKey,
                _locationsClaimedKey,
                _ftueGiftIdKey,
                _notificationKey,
                _ftueLocationName);

            Container
                .BindInterfacesTo<FreeMedallionsService>()
                .AsSingle()
                .WithArguments(freeMedallionsServiceConfig);
        }
    }
}
