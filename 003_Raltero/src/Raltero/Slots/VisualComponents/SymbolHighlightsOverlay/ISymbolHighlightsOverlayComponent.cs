/*
 * Overlay that highlights symbols at given points, can be hidden, and raises AnimationComplete.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.VisualComponents.SymbolHighlightsOverlay
{
    public interface ISymbolHighlightsOverlayComponent
    {
        void ShowHighlights(Vector2[] points);
        void Hide();

        event Action AnimationComplete;
    }
}
