/*
 * Zenject installer that binds GrandStoreService as the single IStoreService and, because of
 * NonLazy, creates a BundleMedallionAssigner at install time with the inspector-set adjustment
 * source as its argument.
 */
using Zenject;
using UnityEngine;
using Seam.SDK;

namespace Raltero.Modules.Purchases
{
    public class GrandStoreInstaller : MonoInstaller<GrandStoreInstaller>
    {
        [SerializeField]
        private string _medallionAdjustmentSource;
        
        public override void InstallBindings()
        {
            Container.Bind<Frame.Purchases.IStoreService>().To<GrandStoreService>().AsSingle();

            Container.Bind<BundleMedallionAssigner>()
                .AsSingle()
                .WithArguments(_medallionAdjustmentSource)
                .NonLazy();
        }
    }
}
