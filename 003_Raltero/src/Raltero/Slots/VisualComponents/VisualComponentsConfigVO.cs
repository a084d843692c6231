/*
 * Two serializable holders of visual component settings. VisualComponentsConfigVO carries scene
 * view instances and the solid overlay prefab into VisualComponentsInstaller.
 * VisualComponentsConfigPrefabs carries prefab references for the same four components.
 */
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using Raltero.Slots.VisualComponents.SymbolHighlightsOverlay;
using Raltero.Slots.VisualComponents.WinLineWinValue;
using System;
using UnityEngine;

namespace Raltero.Slots.VisualComponents
{
    [Serializable]
    public class VisualComponentsConfigVO
    {
        /// <summary>
        /// Any of the view fields may be null; the installer binds only those that are set.
        /// </summary>
        [SerializeField]
        public MaskableDarkOverlayView darkOverlayViewAlt;

        [SerializeField]
        public SymbolHighlightsOverlayView symbolHighlights;

        [SerializeField]
        public WinLineWinValueView winLineWinValueView;

        /// <summary>
        /// Handed to SolidDarkOverlayView.Factory, which instantiates it.
        /// </summary>
        [SerializeField]
        public GameObject SolidDarkOverlayPrefab;

        public VisualComponentsConfigVO(MaskableDarkOverlayView darkOverlayViewAlt, SymbolHighlightsOverlayView symbolHighlights, WinLineWinValueView winLineWinValueView, GameObject solidDarkOverlayPrefab)
        {
            this.darkOverlayViewAlt = darkOverlayViewAlt;
            this.symbolHighlights = symbolHighlights;
            this.winLineWinValueView = winLineWinValueView;
            SolidDarkOverlayPrefab = solidDarkOverlayPrefab;
        }
    }

    /// <summary>
    /// Unlike the class above, holds prefabs only and has no constructor, so it is filled through
    /// serialization.
    /// </summary>
    [Serializable]
    public class VisualComponentsConfigPrefabs
    {
        [SerializeField]
        public GameObject darkOverlayViewPrefab;

        [SerializeField]
        public GameObject symbolHighlightsPrefab;

        [SerializeField]
        public GameObject winLineWinValueViewPrefab;

        [SerializeField]
        public GameObject SolidDarkOverlayPrefab;
    }
}
