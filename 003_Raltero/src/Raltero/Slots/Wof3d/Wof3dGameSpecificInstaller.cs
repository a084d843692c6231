/*
 * Registers this game's feature services in the dependency container. The wheel configuration
 * assigned in the serialized field is bound as a ready instance. Each model, looper and presenter
 * is bound as one shared object, so every class that asks for these interfaces gets the same
 * instance.
 */
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using Raltero.Slots.Wof3d.Features.Envelope.Model;
using Raltero.Slots.Wof3d.Features.FreePlaySelector;
using Raltero.Slots.Wof3d.Features.MoneyParticles;
using Raltero.Slots.Wof3d.Features.MoneyWheel;
using Raltero.Slots.Wof3d.Features.MoneyWheel.Data;
using Raltero.Slots.Wof3d.Features.MoneyWheel.Model;
using Raltero.Slots.Wof3d.InformationPhase.Looper;
using Raltero.Slots.Wof3d.Symbols.Dimming;

namespace Raltero.Slots.Wof3d
{
    public class Wof3dGameSpecificInstaller : SPKConfigurationInstaller
    {
        public MoneyWheelConfiguration MoneyWheelConfiguration;

        public override void InstallBindings()
        {
            Container.Bind<MoneyWheelConfiguration>().FromInstance(MoneyWheelConfiguration).AsSingle();
            Container.Bind<IWof3dWinLinesAnimationLooper>().To<Wof3dWinLinesAnimationLooper>().AsSingle();
            Container.Bind<ISymbolDimmingPresenter>().To<SymbolDimmingPresenter>().AsSingle();
            
            // BindInterfacesAndSelfTo makes the one instance resolvable both by its own type and
            // by every interface it implements.
            Container.BindInterfacesAndSelfTo<MoneyParticlesPresenter>().AsSingle();
            Container.BindInterfacesAndSelfTo<FreePlaySelectorPresenter>().AsSingle();
            
            Container.Bind<IEnvelopeModel>().To<EnvelopeModel>().AsSingle();
            Container.Bind<IMoneyWheelModel>().To<MoneyWheelModel>().AsSingle();
            Container.BindInterfacesAndSelfTo<MoneyWheelPresenter>().AsSingle();
        }
    }
}
