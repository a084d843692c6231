/*
 * Registers the user-interface module. It instantiates optional overlay prefabs and passes them to
 * a visual components installer. It then installs the keypad, the paytable for the chosen reel
 * layout and, when enabled, toasters, and binds the message display, animated views and jackpot
 * ticker presenters along with two signals.
 */
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using Raltero.Slots.GameFeatures.Paytable;
using Raltero.Slots.Keypad;
using Raltero.Slots.Keypad.Toasters;
using Raltero.Slots.MessageDisplay;
using Raltero.Slots.ProgressiveJackpot;
using Raltero.Slots.VisualComponents;
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using Raltero.Slots.VisualComponents.SymbolHighlightsOverlay;
using Raltero.Slots.VisualComponents.WinLineWinValue;
using Raltero.Slots.Animation;
using Raltero.Slots.Animation.AnimatedViews;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Installers
{
    [RequiredInstaller]
    [SPKConfigurationInstallerName("User Interface")]
    public class UIModuleInstaller : SPKConfigurationInstaller
    {
        public ReelConfigType reelConfigType;
        public bool HasToasters;
        public VisualComponentsConfigPrefabs visualComponentsPrefabs;
        public KeypadConfigurationVO keypadConfigurationVo;
        public ToastersConfigVO toastersConfig;

        public override void InstallBindings()
        {
            // Prefabs are instantiated before the visual components installer runs, because its
            // config carries the resulting views.
            var visualComponentsConfig = InstantiatePrefabs();
            Container.Install<VisualComponentsInstaller>(visualComponentsConfig);
            Container.Install<KeypadInstaller>(keypadConfigurationVo);
            Container.Install<PaytableInstaller>(reelConfigType);

            if (HasToasters)
                Container.Install<ToastersInstaller>(toastersConfig);

            Container.BindInterfacesAndSelfTo<MessageDisplayPresenter>().AsSingle();
            Container.BindInterfacesAndSelfTo<AnimatedViewsController>().AsSingle();
            // Transient, so every resolution gets its own jackpot ticker presenter.
            Container.BindInterfacesAndSelfTo<JackpotTickerPresenter>().AsTransient();
            // OptionalSubscriber allows these signals to be fired with no subscriber bound.
            Container.DeclareSignal<JackpotTickerInitSignal>().OptionalSubscriber();
            Container.DeclareSignal<SetJackpotDisplayToWinAmountSignal>().OptionalSubscriber();
        }

        private VisualComponentsConfigVO InstantiatePrefabs()
        {
            // Each optional prefab is instantiated only when assigned; a missing prefab, or an
            // instance without the expected component, puts null in the config.
            var darkOverlayView = visualComponentsPrefabs.darkOverlayViewPrefab != null ? Instantiate(visualComponentsPrefabs.darkOverlayViewPrefab).GetComponent<MaskableDarkOverlayView>() : null;
            var symbolHighlightsView = visualComponentsPrefabs.symbolHighlightsPrefab != null ? Instantiate(visualComponentsPrefabs.symbolHighlightsPrefab).GetComponent<SymbolHighlightsOverlayView>() : null;
            var winLineWinValueView = visualComponentsPrefabs.winLineWinValueViewPrefab != null ? Instantiate(visualComponentsPrefabs.winLineWinValueViewPrefab).GetComponent<WinLineWinValueView>() : null;
            // The solid dark overlay goes into the config as the prefab itself, not instantiated.
            return new VisualComponentsConfigVO(darkOverlayView, symbolHighlightsView, winLineWinValueView, visualComponentsPrefabs.SolidDarkOverlayPrefab);
        }
    }
}
