/*
 * Binds the watch-and-earn presenter as transient, so each injection gets a new instance, and
 * installs the ads bindings.
 */
using Zenject;

namespace Raltero.Modules.WatchAndEarn
{
   public class WatchAndEarnInstaller : MonoInstaller
   {
      public override void InstallBindings()
      {
         Container.Bind<Presenter<WatchAndEarnView>>().To<WatchAndEarnPresenter>().AsTransient();
         Container.Install<AdsInstaller>();
      }
   }
}
