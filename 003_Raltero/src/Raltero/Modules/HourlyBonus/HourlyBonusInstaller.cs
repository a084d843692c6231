/*
 * Registers the hourly bonus bindings: one shared service built with the inspector-set
 * notification title and message, and one shared data model.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Modules.HourlyBonus
{
    public class HourlyBonusInstaller : MonoInstaller<HourlyBonusInstaller>
    {
        [SerializeField] private string _notificationTitle;
        [SerializeField] private string _notificationMessage;

        public override void InstallBindings()
        {
            Container.Bind<IHourlyBonusService>().To<HourlyBonusService>().AsSingle().WithArguments(_notificationTitle, _notificationMessage);
            Container.Bind<IHourlyBonusDataModel>().To<HourlyBonusDataModel>().AsSingle();
            // AsTransient gives each request a fresh presenter, so its status fields are never
            // shared between views.
            Container.Bind<Presenter<HourlyBonusView>>().To<HourlyBonusPresenter>().AsTransient();
        }
    }
}
