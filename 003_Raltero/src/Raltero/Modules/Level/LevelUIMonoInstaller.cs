/*
 * Registers the presenters for the level view, the level-up notification and the unlocked-game
 * popup as transient, so each view gets its own presenter, plus one eagerly created
 * HostNotificationLevelUp given the two serialized keys.
 */
using Raltero.Modules.HostNotifications;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Level
{
    public class LevelUIMonoInstaller : MonoInstaller<LevelUIMonoInstaller>
    {
        [SerializeField] private string _hostLevelUpKey = "level_up";
        [SerializeField] private string _hostMaxLevelKey = "max_level";
        public override void InstallBindings()
        {
            Container.Bind<Presenter<LevelView>>().To<LevelPresenter>().AsTransient();
            Container.Bind<Presenter<LevelUPNotificationView>>().To<LevelUPNotificationPresenter>().AsTransient();
            Container.Bind<Presenter<UnlockedGamePopupView>>().To<UnlockedGamePresenter>().AsTransient();
            Container.Bind<HostNotificationLevelUp>().AsSingle().WithArguments(_hostLevelUpKey, _hostMaxLevelKey).NonLazy();
        }
    }
}
