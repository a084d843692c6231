/*
 * Turns inspector settings for the win-line presentation into a config object and installs it with
 * the presentation model and the sequence tasks. The MonoInstaller builds the config from its four
 * fields and passes it to High5WinLinesInstaller. That installer binds the model as a single
 * instance, exposes the config and constructs each task type around one model method. All tasks
 * built this way call the same model instance, so they share its single pending callback.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Pelvonia.WinPresentation.Features.WinLines
{
    public class High5WinLinesMonoInstaller : MonoInstaller
    {
        /// <summary>
        /// Defines whether or not the game should darken the other symbols when we animate the bonus symbol during win lines animation.
        /// </summary>
        [Tooltip("Defines whether or not the game should darken the other symbols when we animate the bonus symbol during win lines animation.")]
        public bool showDarkOverlayForFreeGamesSymbol;
        public AudioClip bonusSymbolsIntroMusic;
        /// <summary>
        /// These are defaults, and the inspector values override them. The wild symbol ids on the
        /// config are not set from here and keep their defaults.
        /// </summary>
        public List<string> minorSymbolsIds = new List<string> { "EE", "FF", "GG", "HH" };
        public string bonusSymbolId = "FG";

        public override void InstallBindings()
        {
            // The config is passed as an extra argument, which the installer receives through its
            // constructor.
            Container.Install<High5WinLinesInstaller>(new High5WinlinesConfigVO(minorSymbolsIds, bonusSymbolId, showDarkOverlayForFreeGamesSymbol, bonusSymbolsIntroMusic));
        }
    }
}

namespace Raltero.Slots.Pelvonia.WinPresentation.Features.WinLines
{
    using GameStates.Tasks;

    public class High5WinLinesInstaller : Installer
    {
        private High5WinlinesConfigVO config;
        public High5WinLinesInstaller(High5WinlinesConfigVO config)
        {
            this.config = config;
        }
        public override void InstallBindings()
        {
            // Binding the model with its interfaces registers IDisposable, so Zenject calls
            // Dispose when the container is torn down.
            Container.BindInterfacesAndSelfTo<High5AnimateWinningSymbolsPM>().AsSingle();

            // The config is bound for every consumer and again conditionally for the model and the
            // minor-symbols win condition.
            Container.Bind<High5WinlinesConfigVO>().FromInstance(config);
            Container.BindInstance(config).WhenInjectedInto<High5AnimateWinningSymbolsPM>();
            Container.BindInstance(config).WhenInjectedInto<Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.WinPresentation.Features.Conditions.WinOnlyHasMinorSymbolsCondition>();
            
            // Each getter resolves the single model and wraps one of its methods, so no task
            // creates its own model.
            Container.Bind<AnimateAllWinningSymbolOnce>().FromResolveGetter<High5AnimateWinningSymbolsPM>(pm => new AnimateAllWinningSymbolOnce(pm.RequestWinningSymbolsAnimation));
            Container.Bind<AnimateBonusSymbolsIntro>().FromResolveGetter<High5AnimateWinningSymbolsPM>(pm => new AnimateBonusSymbolsIntro(pm.RequestWinningSymbolsBonusIntroAnimation));
            Container.Bind<AnimateBonusSymbolsOnce>().FromResolveGetter<High5AnimateWinningSymbolsPM>(pm => new AnimateBonusSymbolsOnce(pm.RequestBonusSymbolAnimationOnce));
            Container.Bind<AnimateMinorWinningSymbolOnce>().FromResolveGetter<High5AnimateWinningSymbolsPM>(pm => new AnimateMinorWinningSymbolOnce(pm.RequestWinningMinorSymbolAnimation));
            Container.Bind<AbortAnimatingSymbols>().FromResolveGetter<High5AnimateWinningSymbolsPM>(pm => new AbortAnimatingSymbols(pm.Abort));
            Container.Bind<PlayBonusSymbolsIntroMusicWithDarkOverlay>().FromResolveGetter<High5AnimateWinningSymbolsPM>(pm => new PlayBonusSymbolsIntroMusicWithDarkOverlay(pm.RequestPlayBonusSymbolsIntroMusicWithDarkOverlay));
            Container.Bind<AnimateBonusSymbols>().FromResolveGetter<High5AnimateWinningSymbolsPM>(pm => new AnimateBonusSymbols(pm.RequestBonusSymbolAnimation));
            Container.Bind<StopAnimateBonusSymbols>().FromResolveGetter<High5AnimateWinningSymbolsPM>(pm => new StopAnimateBonusSymbols(pm.RequestStopAnimateBonusSymbols));
        }
    }
}
