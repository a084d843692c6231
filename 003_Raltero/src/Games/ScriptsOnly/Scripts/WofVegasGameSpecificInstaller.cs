/*
 * Wires this game's feature presenters, its configuration objects and its win-split helper into
 * the Zenject container. The three public configuration fields are bound as given instances.
 * Presenters, the helper and the parser are singletons, so every task and condition that injects
 * the helper shares the same one and the same parser behind it.
 */
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using Games.ScriptsOnly.Scripts.Features.BonusOutroPopup;
using Games.ScriptsOnly.Scripts.Features.DoubleWheel;
using Games.ScriptsOnly.Scripts.Features.MultiPointer;
using Games.ScriptsOnly.Scripts.Features.PrizeEnvelopes;
using Games.ScriptsOnly.Scripts.Services.Providers;
using Zenject;
using MultiPointerPresenter = Games.ScriptsOnly.Scripts.Features.DoubleWheel.MultiPointerPresenter;

namespace Games.ScriptsOnly.Scripts
{
    public class WofVegasGameSpecificInstaller : SPKConfigurationInstaller
    {
        /// <summary>
        /// Bound via FromInstance, so whatever these fields hold when InstallBindings runs is what
        /// gets injected.
        /// </summary>
        public PrizeEnvelopesConfiguration PrizeEnvelopesConfiguration;
        public MultiPointerConfigVO MultiPointerConfig;
        public DoubleWheelConfigVO DoubleWheelConfigVo;

        public override void InstallBindings()
        {
            Container.Bind<PrizeEnvelopesConfiguration>().FromInstance(PrizeEnvelopesConfiguration);
            Container.Bind<IPriceEnvelopesPresenter>().To<PrizeEnvelopesPresenter>().AsSingle();
            
            Container.Bind<MultiPointerConfigVO>().FromInstance(MultiPointerConfig);
            // This name resolves through the using alias to the type in the DoubleWheel namespace.
            Container.BindInterfacesAndSelfTo<MultiPointerPresenter>().AsSingle();
            Container.Bind<DoubleWheelConfigVO>().FromInstance(DoubleWheelConfigVo);
            Container.BindInterfacesAndSelfTo<DoubleWheelPresenter>().AsSingle();
            
            Container.BindInterfacesAndSelfTo<BonusOutroPopupPresenter>().AsSingle();
            // The helper's constructor takes the parser bound on the next line, so both bindings
            // are required together.
            Container.Bind<ISessionWinDataWofVegasHelper>().To<SessionWinDataWofVegasHelper>().AsSingle();
            Container.Bind<IWofVegasGameSpecificValuesParser>().To<WofVegasGameSpecificValuesParser>().AsSingle();
        }
    }
}
