/*
 * Binds OrientationService as one shared instance under every interface it implements, passing the
 * inspector-set polling interval in milliseconds to its constructor.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Modules.DeviceOrientation
{
    public class OrientationServiceInstaller : MonoInstaller<OrientationServiceInstaller>
    {
        [SerializeField]
        private int _orientationCheckIntervalMs;
        
        public override void InstallBindings()
        {
            Container
                .BindInterfacesTo<OrientationService>()
                .AsSingle()
                .WithArguments(_orientationCheckIntervalMs);
        }
    }
}
