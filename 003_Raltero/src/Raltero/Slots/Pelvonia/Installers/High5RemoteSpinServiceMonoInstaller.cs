/*
 * Scene-level entry point that runs the plain remote spin-service installer inside this
 * MonoInstaller's container.
 */
using Zenject;

namespace Raltero.Slots.Pelvonia.Installers
{
    public class High5RemoteSpinServiceMonoInstaller : MonoInstaller
    {
        private High5RemoteSpinServiceMonoInstaller()
        {
        }

        public override void InstallBindings()
        {
            Container.Install<High5RemoteSpinServiceInstaller>();
        }
    }
}
