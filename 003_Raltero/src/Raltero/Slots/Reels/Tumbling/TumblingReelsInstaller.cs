/*
 * Zenject installer that binds the tumbling reel strategy as the factory product for
 * IReelSpinningStrategy and also as a single instance under its interfaces and own type. The reels
 * container presenter and the animation model are bound as single instances. The config asset
 * given to the constructor is bound as ITumblingReelsConfig from that instance.
 */
using Raltero.Slots.Reels.Views;
using Zenject;

namespace Raltero.Slots.Reels.Tumbling
{
    public class TumblingReelsInstaller : Installer
    {
        private TumblingReelsConfig _tumblingReelsConfig;
        
        public TumblingReelsInstaller(TumblingReelsConfig tumblingReelsConfig)
        {
            this._tumblingReelsConfig = tumblingReelsConfig;
        }
        
        public override void InstallBindings()
        {
            Container.BindIFactory<IReelSpinningStrategy>().To<TumblingReelSpinningStrategy>();
            Container.BindInterfacesAndSelfTo<TumblingReelSpinningStrategy>().AsSingle();
            Container.BindInterfacesAndSelfTo<ReelsContainerPM>().AsSingle();
            Container.Bind<ITumblingReelsConfig>().To<TumblingReelsConfig>().FromInstance(_tumblingReelsConfig);
            Container.BindInterfacesAndSelfTo<TumblingReelsAnimationModel>().AsSingle();
        }
    }
}
