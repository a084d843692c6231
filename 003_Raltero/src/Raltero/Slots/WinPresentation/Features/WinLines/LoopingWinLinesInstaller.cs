/*
 * Serializable settings for the looping win-line feature, plus the installer that wires it into
 * the container. The installer picks the multiplier selection strategy and registers the presenter
 * as one shared instance. It also exposes the presenter's start and stop methods as delegate
 * bindings, so other code can trigger the loop without depending on the presenter. Config values
 * reach the presenter and the view only through bindings scoped to them.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    [global::System.Serializable]
    public class LoopingWinlinesConfigVO
    {
        [SerializeField] public bool includeOnlyWinLineMultipliers;
        [SerializeField] public WinLinesLoopPriorityVO winLinesPriorityConfig;
        [SerializeField] public List<string> symbolsNotToAnimate;
        /// <summary>
        /// Number of identical symbols in a row a line needs before the presenter asks for a dark
        /// overlay. For example, with 5 a four-in-a-row line gets no overlay.
        /// </summary>
        [SerializeField] public int minimumSymbolsOfAKindWinForDarkOverlay = 5;

        /// <summary>
        /// When true, the overlay is only considered when the next game state is free spins.
        /// </summary>
        [SerializeField] public bool shouldShowDarkOverlayOnlyOnFreespins = true;

        [SerializeField] public float secondsBetweenWinLines = .5f;
        
        public LoopingWinlinesConfigVO(
            int minimumSymbolsOfAKindWinForDarkOverlay,
            bool shouldShowDarkOverlayOnlyOnFreespins,
            bool includeOnlyWinLineMultipliers,
            float secondsBetweenWinLines,
            WinLinesLoopPriorityVO winLinesPriorityConfig,
            List<string> symbolsNotToAnimate
        )
        {
            this.minimumSymbolsOfAKindWinForDarkOverlay = minimumSymbolsOfAKindWinForDarkOverlay;
            this.shouldShowDarkOverlayOnlyOnFreespins = shouldShowDarkOverlayOnlyOnFreespins;
            this.includeOnlyWinLineMultipliers = includeOnlyWinLineMultipliers;
            this.secondsBetweenWinLines = secondsBetweenWinLines;
            this.winLinesPriorityConfig = winLinesPriorityConfig;
            this.symbolsNotToAnimate = symbolsNotToAnimate;
        }
    }

    public class LoopingWinLinesInstaller : Installer
    {
        private LoopingWinlinesConfigVO config;

        public LoopingWinLinesInstaller(LoopingWinlinesConfigVO config)
        {
            this.config = config;
        }

        public override void InstallBindings()
        {
            // Chooses the strategy. Only-win-line mode binds the empty selection; otherwise all
            // multipliers are added to each line.
            if (config.includeOnlyWinLineMultipliers) 
            {
                Container.Bind<IAnimateMultiplierPM>().To<AnimateMultipliersAsPartOfWinLine>().AsSingle();
            } 
            else 
            {
                Container.Bind<IAnimateMultiplierPM>().To<AnimateAllMultipliers>().AsSingle();
            }

            // Registered as itself and as its interfaces, so the view's IWinLinesLoopPM and the
            // delegate getters below resolve the same instance.
            Container.BindInterfacesAndSelfTo<WinLinesLoopPM>().AsSingle();
            // Scoped so that only the presenter receives this config instance.
            Container.BindInstance<LoopingWinlinesConfigVO>(config).WhenInjectedInto<WinLinesLoopPM>();
            
            // Each delegate resolves the shared presenter and wraps one of its methods.
            // StarWinLinesSingleLoop wraps the play-once start, which takes a completion callback.
            Container.Bind<StartWinLinesLoop>()
                .FromResolveGetter<WinLinesLoopPM>(pm => new StartWinLinesLoop(pm.StartWinLines));
            
            Container.Bind<StartBonusOutroWinLinesLoop>()
                .FromResolveGetter<WinLinesLoopPM>(pm => new StartBonusOutroWinLinesLoop(pm.StartBonusOutroWinLines));
            
            Container.Bind<StopWinLinesLoop>()
                .FromResolveGetter<WinLinesLoopPM>(pm => new StopWinLinesLoop(pm.StopWinLines));
            
            Container.Bind<StarWinLinesSingleLoop>()
                .FromResolveGetter<WinLinesLoopPM>(pm => new StarWinLinesSingleLoop(pm.StartWinLinesOnce));
            
            // Scoped to the view so this bare float is not injected into other float dependencies.
            Container.BindInstance(config.secondsBetweenWinLines).WhenInjectedInto<WinLinesLoopView>();
        }
    }
}
