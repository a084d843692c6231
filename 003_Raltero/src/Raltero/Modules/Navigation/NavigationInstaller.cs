/*
 * Zenject installer that binds NavigationService as one shared instance, reachable through its own
 * type and every interface it implements.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Navigation
{
    public class NavigationInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<NavigationService>().AsSingle();
        }
    }
}
