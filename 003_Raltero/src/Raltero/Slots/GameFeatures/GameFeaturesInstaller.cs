/*
 * Wires the fast-play and auto-spin features into a Zenject container. The scene-level
 * MonoInstaller only forwards to a plain Installer, which makes the bindings. The models are bound
 * as singletons through their interfaces, so every consumer of those interfaces shares one
 * instance.
 */
using Raltero.Slots.GameFeatures.Autoplay;
using Raltero.Slots.GameFeatures.Fastplay;
using Zenject;

namespace Raltero.Slots.GameFeatures
{
    /// <summary>
    /// Scene entry point; the bindings live in GameFeaturesInstaller, so any container can install
    /// them with Container.Install.
    /// </summary>
    public class GameFeaturesMonoInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Install<GameFeaturesInstaller>();
        }
    }

    public class GameFeaturesInstaller : Installer
    {
        public override void InstallBindings()
        {
            InstallAutoplay();
            InstallFastplay();
        }


        private void InstallFastplay()
        {
            // BindInterfacesTo registers FastplayModel under every interface it implements, and
            // all of them resolve to the same single instance.
            Container.BindInterfacesTo<FastplayModel>().AsSingle();
            // Bound as its concrete type, so consumers must ask for IsFastplayCondition itself.
            Container.Bind<IsFastplayCondition>().AsSingle();
        }


        private void InstallAutoplay()
        {
            Container.BindInterfacesTo<AutoSpinModel>().AsSingle();
        }
    }
}
