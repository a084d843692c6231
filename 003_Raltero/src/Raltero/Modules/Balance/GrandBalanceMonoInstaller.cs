/*
 * Binds one BalanceDialogService, built with the Inspector's fail title and message, as the
 * IReconnectDialogService. Zenject supplies this binding only when the consumer is BalanceService.
 */
using Frame.Balance;
using Frame.ScreenManagement;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Balance
{
    public class GrandBalanceMonoInstaller : MonoInstaller
    {
        [SerializeField] private string _failTitle;
        [SerializeField] private string _failMessage;

        public override void InstallBindings()
        {
            Container.Bind<IReconnectDialogService>().To<BalanceDialogService>().AsSingle().WithArguments(_failTitle, _failMessage).WhenInjectedInto<BalanceService>();
        }
    }
}
