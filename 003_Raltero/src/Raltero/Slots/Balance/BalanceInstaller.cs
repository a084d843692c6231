/*
 * Zenject installers that register BalancePM as one shared instance under its interfaces and
 * itself. Its ShowBalance and HideBalance methods are exposed as injectable ShowBalance and
 * HideBalance delegates resolved from that same instance. The mono installer only runs the plain
 * installer, so scene and code contexts get identical bindings.
 */
using Raltero.Services.NetworkServices;
using Raltero.Slots.Animation;
using Raltero.Slots.Balance.View;
using Raltero.Slots.Currency;
using Raltero.Slots.Utils;
using Raltero.Slots.WinSequence.Skip;
using Zenject;

namespace Raltero.Slots.Balance
{
    public class BalanceMonoInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Install<BalanceInstaller>();
        }
    }

    public class BalanceInstaller : Installer
    {
        public override void InstallBindings() {
            InstallBalance();
        }

        public void InstallBalance()
        {
            Container.BindInterfacesAndSelfTo<BalancePM>().AsSingle();
            Container
                .Bind<ShowBalance>()
                .FromResolveGetter<BalancePM>(pm => pm.ShowBalance);
            Container
                .Bind<HideBalance>()
                .FromResolveGetter<BalancePM>(pm => pm.HideBalance);
        }
    }
}
