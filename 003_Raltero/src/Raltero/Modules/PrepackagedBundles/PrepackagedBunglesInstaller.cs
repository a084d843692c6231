/*
 * Zenject installer that binds IPrepackagedBundles to one shared PrepackagedBundles instance.
 */
using Zenject;

namespace Raltero.Modules.PrepackagedBundles
{
    public class PrepackagedBunglesInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<IPrepackagedBundles>().To<PrepackagedBundles>().AsSingle();
        }
    }
}
