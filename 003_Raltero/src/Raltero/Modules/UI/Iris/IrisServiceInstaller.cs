/*
 * Binds UIIrisService through its interfaces as a single shared instance and passes the prefab
 * name set in the inspector as a constructor argument.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Modules.UI.Iris
{
    public class IrisServiceInstaller : MonoInstaller
    {
        [SerializeField] private string _irisPrefabName;

        public override void InstallBindings()
        {
            Container.BindInterfacesTo<UIIrisService>().AsSingle().WithArguments(_irisPrefabName);
        }
    }
}
