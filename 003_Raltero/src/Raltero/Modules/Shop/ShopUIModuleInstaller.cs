/*
 * Binds the shop UI. Each ShopView gets its own transient ShopPresenter, while ShopHelper and
 * ShopService are shared singletons; the service receives the inspector-set popup name.
 */
using Zenject;
using UnityEngine;

namespace Raltero.Modules.Shop
{
    public class ShopUIModuleInstaller : MonoInstaller<ShopUIModuleInstaller>
    {
        [SerializeField]
        private string _shopPopupName;

        public override void InstallBindings()
        {
            Container.Bind<Presenter<ShopView>>().To<ShopPresenter>().AsTransient();
            Container.Bind<ShopHelper>().AsSingle();
            Container.BindInterfacesTo<ShopService>().AsSingle().WithArguments(_shopPopupName);
        }
    }
}
