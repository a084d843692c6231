/*
 * Binds the daily bonus presenter as a new instance per request and the daily bonus service as one
 * shared instance under its interfaces only.
 */
using UnityEngine;
using Zenject;
using Raltero.Modules.DailyBonus;

public class DailyBonusInstaller : MonoInstaller<DailyBonusInstaller>
{
    [SerializeField] private string _notificationTitle;
    [SerializeField] private string _notificationMessage;

    public string IsActiveKey;

    public override void InstallBindings()
    {
        Container.Bind<Presenter<DailyBonusView>>().To<DailyBonusPresenter>().AsTransient();

        // Supplies the inspector-set key and notification texts to the service's construction.
        Container.BindInterfacesTo<DailyBonusService>()
            .AsSingle()
            .WithArguments(IsActiveKey, _notificationTitle, _notificationMessage);
    }
}
