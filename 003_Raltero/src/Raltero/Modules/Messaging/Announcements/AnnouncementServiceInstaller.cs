/*
 * Binds one eagerly created AnnouncementService under its interfaces and its own type, passing the
 * serialized feature key and carousel prefab name as its string arguments, and binds a transient
 * presenter for each AnnouncementView.
 */
using Zenject;
using UnityEngine;

namespace Raltero.Modules.Messaging.Announcements
{
    public class AnnouncementServiceInstaller : MonoInstaller<AnnouncementServiceInstaller>
    {
        [SerializeField]
        private string featureKey;
        [SerializeField]
        private string carouselPrefabName;
        public override void InstallBindings()
        {
            // Announcement service
            Container.BindInterfacesAndSelfTo<AnnouncementService>().AsSingle().WithArguments(featureKey, carouselPrefabName).NonLazy();
            Container.Bind<Presenter<AnnouncementView>>().To<AnnouncementPresenter>().AsTransient();
        }
    }
}
