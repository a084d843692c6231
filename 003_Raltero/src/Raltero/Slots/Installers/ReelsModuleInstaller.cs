/*
 * Registers the reel module with a dependency container from Inspector-set flags and config
 * objects. Shared reel models are always bound, then bindings chosen by reel layout type, then
 * optional features such as stacked symbols, super stacks, symbol-ID modification, attention and
 * anticipation. InstallBindings drives every step and creates a pooled-tile parent object first,
 * because the available-symbols config handed on later must already point at it. Dispose destroys
 * that object.
 */
using System;
using System.Collections.Generic;
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using Raltero.Slots.Audio;
using Raltero.Slots.Debug;
using Raltero.Slots.GameFeatures.Anticipation;
using Raltero.Slots.GameFeatures.Attention;
using Raltero.Slots.GameFeatures.Autoplay;
using Raltero.Slots.GameFeatures.Fastplay;
using Raltero.Slots.GameFeatures.Mystery.SpinService;
using Raltero.Slots.MainAnimator.Stepper;
using Raltero.Slots.Reels.Data;
using Raltero.Slots.Reels.Installers;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Stepper;
using Raltero.Slots.Reels.Tumbling;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Symbols;
using Raltero.Slots.WinPresentation.Features.SuperStacks;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Installers
{
    [RequiredInstaller]
    [SPKConfigurationInstallerName("Reels")]
    public class ReelsModuleInstaller : SPKConfigurationInstaller, IDisposable
    {
        /// <summary>
        /// Selects which layout branch InstallBindings takes, and is also bound under the id
        /// "ReelConfigType".
        /// </summary>
        public ReelConfigType reelConfigType;
        public int NumberOfReels;
        public List<int> NumberOfTilesPerReel = new List<int>();
        public bool HasFastPlay;
        public bool HasAnticipation;
        public bool HasAttention;
        public bool HasSymbolSubstitution;
        public bool HasQuickStop;
        public bool HasFreeSpins;
        public bool FreeSpinsHasItsOwnSounds;
        public bool HasStackedSymbols;
        public bool HasSuperStacks;
        public bool HasGameSpecificSubstitutionSystem;
        public bool ShouldNotChangeAnimationConfigOnSpinStart;
        public bool HasRandomMathModelSymbolSubstitution;
        public bool HasCustomSymbolIdModifier;

        public SymbolIdModifierStrategy CustomSymbolIdModifierStrategy;
        public ReelsInstallerConfigVO reelConfigVo;
        public AvailableSymbolsConfigVO availableSymbolsConfigVo;
        public SubstitutionInstallerConfigVO substitutionInstallerConfigVo;
        public AttentionConfigVO attentionConfigVo;
        public AnticipationConfigVO anticipationConfigVo;
        public StackedSymbolsConfigurationVO StackedSymbolsConfigurationVo;
        public SuperStacksConfigVO SuperStacksConfigVo;
        public TumblingReelsConfig TumblingReelsConfig;

        /// <summary>
        /// Holds the Tiles Pool object from InstallBindings until Dispose.
        /// </summary>
        private GameObject tilesPoolContainer;

        public override void InstallBindings()
        {
            // Must run before the available-symbols installer below, since it fills
            // availableSymbolsConfigVo.tilesPoolContainer, which that installer receives.
            CreateTilePoolContainerGameObject();
            InstallConfiguration();
            InstallInitializers();
            Container.BindInstance(reelConfigType).WithId("ReelConfigType");
            InstallCommonReelBindings();

            // Only VIDEO_SLOTS, STEPPER and TUMBLING_REELS add layout-specific bindings; any other
            // value keeps just the common ones.
            switch (reelConfigType)
            {
                case ReelConfigType.VIDEO_SLOTS:
                    InstallVideoSlotsReelBindings();
                    break;
                case ReelConfigType.STEPPER:
                    InstallReelStepperBindings();
                    break;
                case ReelConfigType.TUMBLING_REELS:
                    // Tumbling reels hand their own config to a sub-installer instead of binding
                    // the animation config model here.
                    Container.Install<TumblingReelsInstaller>(TumblingReelsConfig);

                    break;
            }

            InstallFastplay();
            InstallAutoplay();

            Container.BindInstance(NumberOfReels).WithId("NumberOfReels");
            Container.BindInstance(NumberOfTilesPerReel).WithId("NumberOfTilesPerReel");

            // The config is passed to the sub-installer and is also bound itself, so it can be
            // injected by type.
            Container.Install<AvailableSymbolsNormalInstaller>(availableSymbolsConfigVo);
            Container.BindInstance(availableSymbolsConfigVo);

            // Its interfaces and the concrete config type all resolve to the same serialized
            // instance.
            if (HasStackedSymbols)
                Container.BindInterfacesAndSelfTo<StackedSymbolsConfigurationVO>().FromInstance(StackedSymbolsConfigurationVo);

            if (HasSuperStacks)
            {
                Container.Bind<SuperStacksConfigVO>().FromInstance(SuperStacksConfigVo);
                Container.Bind<ISuperStacksDataProvider>().To<SuperStacksDataProvider>().AsSingle();
            }

            // When the game has its own substitution system, no ModifySymbolID delegate is bound
            // here at all.
            if (!HasGameSpecificSubstitutionSystem)
            {
                //Symbol / Tile IDs + Replacement / Substitution Logic
                if (HasSymbolSubstitution)
                {
                    // Symbol substitution takes precedence, so if HasCustomSymbolIdModifier is
                    // also set, the custom strategy is never reached.
                    Container.Install<SubstitutionSymbolNormalInstaller>(substitutionInstallerConfigVo);
                    Container.Bind<IReelsReplacementModel>().To<ReelsReplacementModel>().AsSingle();
                    Container.Bind<ISubstitutionModel>().To<SubstitutionModel>().AsSingle();
                    Container.Bind<SubstitutionAndReplacementSymbolIDModifier>().AsSingle();
                    // ModifySymbolID is a delegate; each branch resolves its singleton modifier
                    // and wraps that object's ModifySymbolID method, so the branch taken decides
                    // how symbol ids are rewritten.
                    Container.Bind<ModifySymbolID>().FromResolveGetter<SubstitutionAndReplacementSymbolIDModifier>(
                        pm => new ModifySymbolID(pm.ModifySymbolID)
                    );
                }
                else if (HasCustomSymbolIdModifier)
                {
                    // A strategy with no case here binds no ModifySymbolID delegate.
                    switch (CustomSymbolIdModifierStrategy)
                    {
                        case SymbolIdModifierStrategy.RandomMathModel:
                            Container.Bind<RandomMathModelSymbolIDModifier>().AsSingle();
                            Container.Bind<ModifySymbolID>().FromResolveGetter<RandomMathModelSymbolIDModifier>(
                                pm => new ModifySymbolID(pm.ModifySymbolID)
                            );
                            break;
                        case SymbolIdModifierStrategy.MysteryFeature:
                            Container.Bind<MysterySymbolIDModifier>().AsSingle();
                            Container.Bind<ModifySymbolID>().FromResolveGetter<MysterySymbolIDModifier>(
                                pm => new ModifySymbolID(pm.ModifySymbolID)
                            );
                            break;
                    }
                }
                else
                {
                    // Fallback used when neither substitution nor a custom modifier is enabled.
                    Container.Bind<DefaultSymbolIDModifier>().AsSingle();
                    Container.Bind<ModifySymbolID>().FromResolveGetter<DefaultSymbolIDModifier>(
                        pm => new ModifySymbolID(pm.ModifySymbolID)
                    );
                }
            }

            // Attention and anticipation are each installed only when flagged, each with its own
            // config object.
            if (HasAttention)
                Container.Install<AttentionInstaller>(attentionConfigVo);

            if (HasAnticipation)
                Container.Install<AnticipationInstaller>(anticipationConfigVo);
        }

        private void CreateTilePoolContainerGameObject()
        {
            tilesPoolContainer = new GameObject();
            tilesPoolContainer.name = "Tiles Pool";
            // The pool object's transform is then written into availableSymbolsConfigVo, which is
            // how it reaches the symbol installer.
            tilesPoolContainer.transform.parent = Container.DefaultParent;
            availableSymbolsConfigVo.tilesPoolContainer = tilesPoolContainer.transform;
        }

        private void InstallConfiguration()
        {
            // The free-spins sound flag is bound only for injection into IReelsContainerPM, so
            // other classes that request a bool do not receive it.
            Container.BindInstance(FreeSpinsHasItsOwnSounds).WhenInjectedInto<IReelsContainerPM>();

            // The spin, stop and free-spin sound maps from the reel config are each registered
            // through the same audio helper.
            AudioMapUtils.InstallAudio(Container, reelConfigVo.SpinSoundMap);
            AudioMapUtils.InstallAudio(Container, reelConfigVo.StopSoundMap);
            AudioMapUtils.InstallAudio(Container, reelConfigVo.FreespinSoundMap);
        }

        public void InstallInitializers()
        {
            // DebugBootstrap is registered as an IInitializable, so the container calls its
            // Initialize at startup.
            Container.Bind<IInitializable>().To<DebugBootstrap>().AsSingle();
        }

        public void InstallCommonReelBindings()
        {
            // The inverted flag picks the bound value: true gives DoNotUpdateAnimationClip and
            // false gives UpdateAnimationClip.
            Container.Bind<ReelChangeAnimationConfig>().FromInstance(ShouldNotChangeAnimationConfigOnSpinStart ? ReelChangeAnimationConfig.DoNotUpdateAnimationClip : ReelChangeAnimationConfig.UpdateAnimationClip);
            Container.Bind<IReelsModel>().To<ReelsModel>().AsSingle();
            Container.Bind<ITilesGridInfoModel>().To<TilesGridInfoModel>().AsSingle();
            Container.Bind<IReelsGridStateModel>().To<ReelsGridStateModel>().AsSingle();
            // Bound only through its interfaces, so the concrete class cannot be injected
            // directly.
            Container.BindInterfacesTo<VisibleStoppedTilesModel>().AsSingle();
        }

        public void InstallVideoSlotsReelBindings()
        {
            // The layout's animation config map is passed as a constructor argument to the
            // singleton model.
            Container.BindInterfacesAndSelfTo<ReelsAnimationConfigModel>().AsSingle().WithArguments(reelConfigVo.animationConfigMap);
            Container.BindInterfacesAndSelfTo<ReelsContainerPM>().AsSingle();
            // Both a factory and a plain binding are set up, and each resolve or factory call
            // creates a new spinning strategy.
            Container.BindIFactory<IReelSpinningStrategy>().To<ReelSpinningStrategy>().AsTransient();
            Container.Bind<IReelSpinningStrategy>().To<ReelSpinningStrategy>().AsTransient();
        }

        public void InstallReelStepperBindings()
        {
            Container.BindInterfacesAndSelfTo<ReelsAnimationConfigModel>().AsSingle().WithArguments(reelConfigVo.animationConfigMap);
            Container.BindIFactory<IReelSpinningStrategy>().To<ReelSpinningStrategy>().AsTransient();
            Container.Bind<IReelSpinningStrategy>().To<ReelSpinningStrategy>().AsTransient();
            // Stepper layouts use the stepper container presenter in place of ReelsContainerPM,
            // and add a main stepper animator presenter.
            Container.BindInterfacesAndSelfTo<ReelsContainerStepperPresenter>().AsSingle();

            //MainAnimator
            Container.BindInterfacesTo<MainStepperAnimatorPresenter>().AsSingle();
        }

        private void InstallFastplay()
        {
            Container.BindInterfacesTo<FastplayModel>().AsSingle();
            // IsFastplayCondition is bound as a concrete single instance, unlike FastplayModel,
            // which is reachable only through its interfaces.
            Container.Bind<IsFastplayCondition>().AsSingle();
        }

        private void InstallAutoplay()
        {
            Container.BindInterfacesTo<AutoSpinModel>().AsSingle();
        }

        public void Dispose()
        {
            // Removes the pool object created in InstallBindings, and its child objects go with
            // it.
            Destroy(tilesPoolContainer);
        }
    }
}
