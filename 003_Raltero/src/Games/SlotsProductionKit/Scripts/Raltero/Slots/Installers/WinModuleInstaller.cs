/*
 * Registers the win-presentation services with the dependency container. Its provider, reel config
 * type and boolean flags decide which feature installers and bindings run. Each flagged feature
 * pairs with a config object, which is passed to that feature's installer or bound as an instance,
 * and that config is read only when its flag is set. The audio, big win, win components, tile
 * highlight, win sequence, free-spin transitions, balance box and precog model bindings run on
 * every call. The multiplier model and the win-tier installer are each picked from two options.
 */
using System.Collections.Generic;
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.GameFeatures.Multiplier;
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using Raltero.Slots.Audio;
using Raltero.Slots.Balance;
using Raltero.Slots.Debug;
using Raltero.Slots.Features.Multiplier;
using Raltero.Slots.GameFeatures.ExpandingWild;
using Raltero.Slots.GameFeatures.FlyingTokens;
using Raltero.Slots.GameFeatures.FlyingTokens.Models;
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.GameFeatures.Multiplier;
using Raltero.Slots.GameFeatures.Precog.Installer;
using Raltero.Slots.GameFeatures.Precog.Model;
using Raltero.Slots.GameFeatures.Precog.Tasks;
using Raltero.Slots.GameFeatures.RevealingScatter;
using Raltero.Slots.GameFeatures.Rocket.Installers;
using Raltero.Slots.GameFeatures.SlidingWild;
using Raltero.Slots.Pelvonia.TopBar;
using Raltero.Slots.Pelvonia.WinPresentation.Features.WinLines;
using Raltero.Slots.InformationPhase;
using Raltero.Slots.Installers;
using Raltero.Slots.MathModel.PostProcessors;
using Raltero.Slots.Reels.Stepper.Data;
using Raltero.Slots.Reels.Utils;
using Raltero.Slots.WinPresentation;
using Raltero.Slots.WinPresentation.Features;
using Raltero.Slots.WinPresentation.Features.AllWinningSymbols;
using Raltero.Slots.WinPresentation.Features.BigWin;
using Raltero.Slots.WinPresentation.Features.FiveOAK;
using Raltero.Slots.WinPresentation.Features.ScatterBucks;
using Raltero.Slots.WinPresentation.Features.ScatterBucks.Installers;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Utils;
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Views;
using Raltero.Slots.WinPresentation.System;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinTiersSystem;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.StickyWilds;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Parser;

namespace Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers
{
    [RequiredInstaller]
    [SPKConfigurationInstallerName("Win features")]
    public class WinModuleInstaller : SPKConfigurationInstaller
    {
        /// <summary>
        /// Only the STEPPER value changes the bindings here: it adds the line indicator, background
        /// highlight and win highlight stepper presenters.
        /// </summary>
        public ReelConfigType reelConfigType;
        public SPKGameProvider SpkGameProvider;
        /// <summary>
        /// Passed as the only extra argument to the win presentation audio installer, which runs on
        /// every call.
        /// </summary>
        public List<WinAudioId> sfx;

        //Global features
        public bool HasLoopingWinlines = false;
        public LoopingWinlinesConfigVO LoopingWinlinesConfigVo;

        public High5WinlinesConfigVO High5WinlinesConfigVo;
        public BigWinInstallerConfigVO BigWinInstallerConfigVo;
        public WinComponentsConfigVO WinComponentsConfigVo;

        //Features
        public RevealingScatterConfigVO RevealingScatterConfigVo;

        public SlidingWildConfigVO SlidingWildConfigVo;
        public AllWinningSymbolsConfigVO AllWinningSymbolsConfigVo;
        public FiveOAKConfigVO FiveOakConfigVo;
        public ExpandingWildConfigVO ExpandingWildConfigVo;
        public FreeSpinsTransitionsConfigVO FreeSpinsTransitionsConfigVo;
        public WinTiersConfigVo WinTiersConfigVo;
        public TileHighlightConfigVo TileHighlightConfigVo;
        public RocketConfigurationVO RocketConfigurationVo;
        public PrecogAnimationConfiguration PrecogAnimationConfiguration;

        public NudgeConfiguration NudgeConfiguration;
        public StickyWildsConfig StickyWildsConfig;
        public ScatterBucksConfigVO ScatterBucksConfigVo;
        public FlyingTokenConfig FlyingTokenConfig;
       

        /// <summary>
        /// Every flag defaults to false, so its feature's installer or bindings are skipped unless
        /// the flag is set.
        /// </summary>
        public bool HasSlidingWild = false;
        public bool HasAllWinningSymbols = false;
        public bool HasFiveOak = false;
        public bool HasRevealingScatters = false;
        public bool HasExpandingWilds = false;
        public bool HasRocketWild = false;
        public bool HasPrecog = false;
        public bool HasStickyWilds = false;
        public bool HasWinTierAnimator = false;
        public bool HasScatterBucks = false;
        /// <summary>
        /// Read only when HasGSWinLinesLooper is false; in that case it picks the highlight looper
        /// over the plain win lines looper.
        /// </summary>
        public bool UseWinLooperWithScatterBucks = false;
        public bool HasFlyingTokens = false;

        /// <summary>
        /// When true, this installer binds no win lines looper, and UseWinLooperWithScatterBucks
        /// has no effect.
        /// </summary>
        public bool HasGSWinLinesLooper = false;

        public override void InstallBindings() {
            
            // The object array becomes the sub-installer's extra injection arguments. The same
            // pattern carries each config object into the feature installers below.
            Container.Install<WinPresentationAudioInstaller>(new object[] { sfx });
            
            if (HasLoopingWinlines) {
                Container.Install<LoopingWinLinesInstaller>(new object[] { LoopingWinlinesConfigVo });
            }

            // Only the PELVONIA provider gets Pelvonia win lines and its multiplier model; every
            // other provider gets the default model, so IMultiplierModel is always bound exactly
            // once.
            if (SpkGameProvider == SPKGameProvider.PELVONIA) {
                Container.Install<High5WinLinesInstaller>(new object[] { High5WinlinesConfigVo });
                Container.Bind<IMultiplierModel>().To<High5MultiplierModel>().AsSingle();
                Container.Bind<IHigh5TopBarPresenter>().To<High5TopBarPresenter>().AsSingle();
            } else {
                Container.Bind<IMultiplierModel>().To<DefaultMultiplierModel>().AsSingle();
            }

            Container.Bind<IWinPresentationScheduler>().To<WinPresentationScheduler>().AsSingle();

            // These two installers run for every provider and flag combination, so their config
            // objects are always used.
            Container.Install<BigWinNormalInstaller>(new object[] { BigWinInstallerConfigVo });
            Container.Install<WinComponentsInstaller>(new object[] { WinComponentsConfigVo });
            
            

            if (HasExpandingWilds) {
                Container.Install<ExpandingWildNormalInstaller>(new object[] { ExpandingWildConfigVo });
            }

            if (HasSlidingWild) {
                Container.Install<SlidingWildNormalInstaller>(new object[] { SlidingWildConfigVo });
            }

            if (HasAllWinningSymbols) {
                Container.Install<AllWinningSymbolsNormalInstaller>(new object[] { AllWinningSymbolsConfigVo });
            }


            if (HasRevealingScatters) {
                Container.Install<RevealingScatterNormalInstaller>(new object[] { RevealingScatterConfigVo });
            }

            if (HasFiveOak) {
                // With the flag set, FiveOakConfigVo must be non-null: its sound values are read
                // directly to install the FOAKSFX audio, and then the config itself is bound for
                // injection.
                Container.InstallAudio(FiveOakConfigVo.sound.GetValues<FOAKSFX>());
                Container.Bind<FiveOAKConfigVO>().FromInstance(FiveOakConfigVo);
            }

            if (HasRocketWild) {
                Container.Install<RocketInstaller>(new object[] { RocketConfigurationVo });
            }

            if (HasStickyWilds) {
                // Sticky wilds get one shared model plus their config bound as an instance.
                Container.Bind<IStickyWildsModel>().To<StickyWildsModel>().AsSingle();
                Container.Bind<StickyWildsConfig>().FromInstance(StickyWildsConfig);
            }

            // Tile highlight is installed regardless of any flag.
            Container.Install<TileHighlightInstaller>(new object[] { TileHighlightConfigVo });

            if (HasScatterBucks) {
                Container.Install<ScatterBucksInstaller>(new object[] { ScatterBucksConfigVo });
            }

            if (!HasGSWinLinesLooper) {
                if (UseWinLooperWithScatterBucks) {
                    // BindInterfacesAndSelfTo also makes the highlight looper resolvable by its
                    // own type. The plain looper below is resolvable only through its interfaces.
                    Container.BindInterfacesAndSelfTo<WinLinesAnimationLooperHighlight>().AsSingle();
                }
                else {
                    Container.BindInterfacesTo<WinLinesAnimationLooper>().AsSingle();
                }
            }

            // Exactly one win-tier installer runs, and both options receive the same
            // WinTiersConfigVo.
            if (HasWinTierAnimator) {
                Container.Install<WinTierAnimatorInstaller>(new object[] { WinTiersConfigVo });
            }
            else {
                Container.Install<WinTiersInstaller>(new object[] { WinTiersConfigVo });
            }

            if (HasFlyingTokens) {
                Container.Install<FlyingTokenInstaller>(new object[] { FlyingTokenConfig });
            }

           

            Container.Install<WinSequenceInstaller>();

            // Bound on every call, so FreeSpinsTransitionsConfigVo must be non-null; its sfx
            // values are also read for the audio install on the next line.
            Container.Bind<FreeSpinsTransitionsConfigVO>().FromInstance(FreeSpinsTransitionsConfigVo);
            Container.InstallAudio(FreeSpinsTransitionsConfigVo.sfx.GetValues<FreeSpinsSFX>());

            Container.BindInterfacesAndSelfTo<BalanceBoxPM>().AsSingle();

            // Reels of any other type get none of these three stepper presenters.
            if (reelConfigType.Equals(ReelConfigType.STEPPER)) {
                Container.BindInterfacesTo<LineIndicatorStepperPresenter>().AsSingle();
                Container.BindInterfacesTo<BackgroundHighlightStepperPresenter>().AsSingle();
                Container.BindInterfacesTo<WinHighlightStepperLooper>().AsSingle();
            }

            // The precog model and SymbolCombinationHelper are bound even when HasPrecog is false.
            // The flag only adds the init-parser postprocessor, the two configs and the debug
            // override bindings.
            Container.Bind<IPrecogModel>().To<PrecogModel>().AsSingle();
            Container.Bind<SymbolCombinationHelper>().AsSingle();

            if (HasPrecog) {
                Container.Bind<IInitParserPostprocessor>().To<PrecogInitParser>().AsSingle();
                Container.Bind<PrecogAnimationConfiguration>().FromInstance(PrecogAnimationConfiguration);
                Container.Bind<NudgeConfiguration>().FromInstance(NudgeConfiguration);

                //Debug
                Container.Bind<IDebugPrecogOverridePresenter>().To<DebugPrecogOverridePresenter>().AsSingle();
                // The debug presenter is resolved, and its Override is handed to a new
                // PrecogOverrider, so PrecogOverrider is bound only when precog is enabled.
                Container.Bind<PrecogOverrider>().FromResolveGetter<IDebugPrecogOverridePresenter>(
                    x => new PrecogOverrider(x.Override)
                );
            }
        }
    }
}
