/*
 * Binds one WidgetService to its interfaces and creates it eagerly when the container is built.
 */
using Zenject;

namespace Frame.Widgets
{
    public class WidgetSystemMonoInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesTo<WidgetService>().AsSingle().NonLazy();
        }
    }
}
