/*
 * Zenject installer that binds the promotion view presenter to StorePromotionPresenter, creating a
 * new presenter for each request.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Promotions
{
    public class PromotionsInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<Presenter<IPromotionView>>().To<StorePromotionPresenter>().AsTransient();
        }
    }
}
