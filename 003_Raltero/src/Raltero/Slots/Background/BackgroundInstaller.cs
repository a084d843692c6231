/*
 * Binds a single shared BackgroundPM instance under its own type and under all its interfaces.
 */
using Zenject;

namespace Raltero.Slots.Background
{
    public class BackgroundInstaller : MonoInstaller<BackgroundInstaller>
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<BackgroundPM>().AsSingle();
        }
    }
}
