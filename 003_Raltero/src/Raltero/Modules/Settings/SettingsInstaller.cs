using Zenject;

namespace Raltero.Modules.Settings
{
    public class SettingsInstaller : MonoInstaller<SettingsInstaller>
    {
        /// <summary>
        /// The form helper the settings panel and the bootstrap help dialog open their pages with.
        /// </summary>
        public override void InstallBindings()
        {
            Container.Bind<IWufooHelper>().To<WufooHelper>().AsSingle();
        }
    }
}
