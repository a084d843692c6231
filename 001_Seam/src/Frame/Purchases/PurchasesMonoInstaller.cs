/*
 * Zenject installer: UnityIAPPurchaseService's interfaces share one instance, while
 * InteractivePurchaseService's interfaces get a new instance per resolution.
 */
using Zenject;

namespace Frame.Purchases
{
    public class PurchasesMonoInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesTo<UnityIAPPurchaseService>().AsSingle();
            Container.BindInterfacesTo<InteractivePurchaseService>().AsTransient();
        }
    }
}
