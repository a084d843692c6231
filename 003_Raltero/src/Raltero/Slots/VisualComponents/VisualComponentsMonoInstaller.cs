/*
 * Scene entry point: packs the four inspector references into a VisualComponentsConfigVO and
 * installs VisualComponentsInstaller with it, which decides what to bind.
 */
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using Raltero.Slots.VisualComponents.SymbolHighlightsOverlay;
using Raltero.Slots.VisualComponents.WinLineWinValue;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.VisualComponents
{
    public class VisualComponentsMonoInstaller : MonoInstaller
    {

        /// <summary>
        /// Fields may be left empty; the installer skips null views.
        /// </summary>
        [SerializeField]
        private MaskableDarkOverlayView darkOverlayViewAlt;

        [SerializeField]
        private SymbolHighlightsOverlayView symbolHighlights;

        [SerializeField]
        private WinLineWinValueView winLineWinValueView;

        [SerializeField]
        private GameObject SolidDarkOverlayPrefab;


        public override void InstallBindings()
        {
            Container.Install<VisualComponentsInstaller>(new VisualComponentsConfigVO(darkOverlayViewAlt, symbolHighlights, winLineWinValueView, SolidDarkOverlayPrefab));
        }
    }
}
