/*
 * Registers this game's extra services in the Zenject container: a presenter and a win-line
 * animation looper as singletons exposed through all their interfaces, and two implementations of
 * IInitParserPostprocessor. Consumers that inject a list of that interface receive both
 * implementations.
 */
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using Buffalo;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Parser;
using Raltero.Slots.MathModel.PostProcessors;
using Zenject;

namespace Games.ScriptsOnly.Scripts
{
    public class ABSGameSpecificInstaller : SPKConfigurationInstaller
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<BuffaloStampedePresenter>().AsSingle();
            Container.BindInterfacesAndSelfTo<ABSWinLinesAnimationLooper>().AsSingle();

            Container.Bind<IInitParserPostprocessor>()
                .To<DynamicMathModelParser>().AsSingle();

            Container.Bind<IInitParserPostprocessor>()
                .To<StampedeInitParser>().AsTransient();
        }
    }
}
