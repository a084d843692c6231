/*
 * Binds the configured visual components into the container. Each view instance is bound only when
 * set, the solid overlay prefab only when set, and the overlay factory always.
 */
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using Raltero.Slots.VisualComponents.SymbolHighlightsOverlay;
using Raltero.Slots.VisualComponents.WinLineWinValue;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.VisualComponents
{
    public class VisualComponentsInstaller : Installer
    {
        private readonly VisualComponentsConfigVO components;

        public VisualComponentsInstaller(VisualComponentsConfigVO availableVisualComponents)
        {
            this.components = availableVisualComponents;
        }

        public override void InstallBindings()
        {
            if (components.SolidDarkOverlayPrefab != null)
            {
                // WhenInjectedInto limits this GameObject to the factory, so other GameObject
                // injections do not receive the prefab.
                Container.BindInstance(components.SolidDarkOverlayPrefab).WhenInjectedInto<SolidDarkOverlayView.Factory>();
            }

            // Bound even without a prefab; AsSingle gives all consumers one factory.
            Container.Bind<IFactory<SolidDarkOverlayView>>().To<SolidDarkOverlayView.Factory>().AsSingle();

            if (components.darkOverlayViewAlt != null)
            {
                // FromInstance hands out the scene object itself rather than creating one.
                Container.Bind<MaskableDarkOverlayView>().FromInstance(components.darkOverlayViewAlt);
            }

            if (components.symbolHighlights != null)
            {
                Container.Bind<SymbolHighlightsOverlayView>().FromInstance(components.symbolHighlights);
            }

            if (components.winLineWinValueView != null)
            {
                Container.Bind<WinLineWinValueView>().FromInstance(components.winLineWinValueView);
            }
        }
    }
}
