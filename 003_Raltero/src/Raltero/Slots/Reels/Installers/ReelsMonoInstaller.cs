/*
 * Zenject installer for the shared reel domain. It registers a debug bootstrap to run at
 * initialization and binds the reel models, the symbol id modifiers and the reel spinning
 * strategy. Most bindings are singletons, so every consumer in this container shares one reels
 * model, one grid state model and one visible tiles model.
 */
using Raltero.Slots.Debug;
using Raltero.Slots.Installers;
using Raltero.Slots.Reels.Helpers;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Symbols;
using Zenject;

namespace Raltero.Slots.Reels.Installers
{
    /// <summary>
    /// Shared bindings for the reel domain
    /// </summary>
    public class ReelsMonoInstaller : MonoInstaller
    {
        ReelConfigType _reelConfigType;

        public override void InstallBindings()
        {
            InstallInitializers();
            InstallReelBindings();
        }

        public void InstallInitializers()
        {
            Container.Bind<IInitializable>().To<DebugBootstrap>().AsSingle();
        }

        public void InstallReelBindings()
        {
            // Consumers must ask for this value with the id "ReelConfigType". Nothing in this
            // class assigns the field, so the bound value is whatever it holds at install time.
            Container.BindInstance(_reelConfigType).WithId("ReelConfigType");
            // Transient: each injection of the strategy's interfaces gets a new instance. The
            // factory binding at the end of this method is a second way to create them.
            Container.BindInterfacesTo<ReelSpinningStrategy>().AsTransient();
            Container.Bind<IReelsReplacementModel>().To<ReelsReplacementModel>().AsSingle();
            Container.Bind<ISubstitutionModel>().To<SubstitutionModel>().AsSingle();
            Container.Bind<DefaultSymbolIDModifier>().AsSingle();
            Container.Bind<SubstitutionAndReplacementSymbolIDModifier>().AsSingle();
            // The ModifySymbolID delegate is taken from the singleton modifier's ModifySymbolID
            // member, so every injected delegate acts on that one instance.
            Container.Bind<ModifySymbolID>().FromResolveGetter<SubstitutionAndReplacementSymbolIDModifier>(pm => pm.ModifySymbolID);           
            Container.Bind<IReelsModel>().To<ReelsModel>().AsSingle();
            Container.Bind<ITilesGridInfoModel>().To<TilesGridInfoModel>().AsSingle();
            Container.BindInterfacesTo<ReelsContainerPM>().AsSingle();
            Container.BindInterfacesTo<VisibleStoppedTilesModel>().AsSingle();
            Container.Bind<IReelsGridStateModel>().To<ReelsGridStateModel>().AsSingle();
            Container.BindIFactory<IReelSpinningStrategy>().To<ReelSpinningStrategy>().AsSingle();
        }
    }
}
