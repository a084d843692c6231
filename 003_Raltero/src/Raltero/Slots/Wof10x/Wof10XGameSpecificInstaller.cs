/*
 * Zenject installer that binds the prize wheel, payline map, win line looper, highlighter and win
 * data services for this game. It binds the inspector-assigned prize wheel configuration as an
 * instance and every service as a single shared instance.
 */
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using Raltero.Slots.Wof10x.Features.PrizeWheel.Data;
using Raltero.Slots.Wof10x.Features.PrizeWheel.Model;

namespace Raltero.Slots.Wof10x
{
    public class Wof10XGameSpecificInstaller : SPKConfigurationInstaller
    {
        public Wof2x4xPrizeWheelConfiguration PrizeWheelConfiguration;
        public override void InstallBindings()
        {
            // PrizeWheelConfiguration is a public field set in the inspector and bound as it is.
            Container.Bind<Wof2x4xPrizeWheelConfiguration>().FromInstance(PrizeWheelConfiguration);
            Container.Bind<Raltero.Slots.Wof10x.Features.PrizeWheel.Model.Wof2x4xIPrizeWheelModel>().To<Raltero.Slots.Wof10x.Features.PrizeWheel.Model.Wof2x4xPrizeWheelModel>().AsSingle();
            Container.BindInterfacesAndSelfTo<Raltero.Slots.Wof10x.Features.PrizeWheel.Wof2x4xPrizeWheelPresenter>().AsSingle();
            // Binding interfaces and self makes the same instance resolve as both the payline map
            // presenter and the executor. Views therefore register with the object that the
            // message display queries.
            Container.BindInterfacesAndSelfTo<Raltero.Slots.Wof10x.Paylines.Wof2x4xPaylineMapPresenter>().AsSingle();
            Container.Bind<Raltero.Slots.Wof10x.CelebrationPhase.Wof2x4xIWinLineDetailsLooper>().To<Raltero.Slots.Wof10x.CelebrationPhase.Wof2x4xWinLineDetailsLooper>().AsSingle();
            Container.BindInterfacesAndSelfTo<Slots.Wof10x.Highlighter.Wof10HighLighterPresenter>().AsSingle();
            Container.BindInterfacesAndSelfTo<Wof10XWinDataProvider>().AsSingle();
        }
    }
}
