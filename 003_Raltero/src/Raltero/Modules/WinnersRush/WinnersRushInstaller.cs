/*
 * Binds the Winners Rush presenters and service in the Zenject container. Each presenter is
 * transient, so every view that injects one gets its own instance. WinnersRushService is a single
 * instance bound to all its interfaces. It takes the inspector strings and config object as extra
 * constructor arguments.
 */
using UnityEngine;

using Zenject;

namespace Raltero.Modules.WinnersRush
{
    public class WinnersRushInstaller : MonoInstaller<WinnersRushInstaller>
    {
        [SerializeField] private string _featureConfigKey;

        [SerializeField] private string _notificationTitle;

        [SerializeField] private string _notificationMessage;

        [SerializeField] private WinnersRushInstallerConfig _winnersRushInstallerConfig;

        public override void InstallBindings()
        {
            Container.Bind<Presenter<WidgetView>>()
                     .To<WidgetPresenter>()
                     .AsTransient();

            Container.Bind<Presenter<NotificationView>>()
                     .To<NotificationPresenter>()
                     .AsTransient();

            Container.Bind<Presenter<IWinnersRushView>>()
                     .To<WinnersRushPresenter>()
                     .AsTransient();

            Container.BindInterfacesTo<WinnersRushService>()
                     .AsSingle()
                     .WithArguments(_featureConfigKey, _notificationTitle, _notificationMessage, _winnersRushInstallerConfig);
        }
    }
}
