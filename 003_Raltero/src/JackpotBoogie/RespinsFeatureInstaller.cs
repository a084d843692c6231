/*
 * Zenject bindings that wire the respin model, the shared step config and the respin reel
 * strategy.
 */
using Raltero.Slots.GameFeatures.Freespins.Conditions;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Reels.Views;
using Zenject;

namespace JackpotBoogie
{
    public class RespinsFeatureInstaller : MonoInstaller<RespinsFeatureInstaller>
    {
        public override void InstallBindings()
        {
            // One RespinsModel bound to all its interfaces, visible only to the three listed types
            // and created when the container starts rather than on first use.
            Container
                .BindInterfacesTo<RespinsModel>()
                .AsSingle()
                .WhenInjectedInto(typeof(RespinsModel), typeof(IsNextRoundLastFreespinsCondition), typeof(ShowBonusCummulativeWinAmountTask))
                .NonLazy();
            
            // A single config instance, which is how the respin tasks and conditions share state.
            Container
                .Bind<RespinCurrentStepConfig>()
                .AsSingle();
                
            // ReelsContainerPM can receive a factory or a strategy directly; transient scope gives
            // a new RespinStrategy on each resolve or Create call.
            Container
                .BindIFactory<IReelSpinningStrategy>()
                .To<RespinStrategy>()
                .AsTransient()
                .WhenInjectedInto<ReelsContainerPM>();
            
            Container
                .Bind<IReelSpinningStrategy>()
                .To<RespinStrategy>()
                .AsTransient()
                .WhenInjectedInto<ReelsContainerPM>();
        }
    }
}
