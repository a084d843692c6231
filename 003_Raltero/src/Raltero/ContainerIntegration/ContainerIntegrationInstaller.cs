/*
 * A scene installer that hands all of its bindings to ContainerIntegrationNormalInstaller.
 */
using Zenject;



namespace Raltero.ContainerIntegration
{
    public class ContainerIntegrationInstaller : MonoInstaller
    {
        /// <summary>
        /// Public fields of a MonoInstaller can be set in the Unity inspector.
        /// </summary>
        public bool toolbarHasBalanceWidget;
        public string gameRelativeFolder = "";

     

        public override void InstallBindings()
        {
            Container.Install<ContainerIntegrationNormalInstaller>();
        }
    }
}
