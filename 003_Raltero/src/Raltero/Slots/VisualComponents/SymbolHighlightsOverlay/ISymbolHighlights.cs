/*
 * Highlights symbols at given coordinates and raises Completed for the highlight.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.VisualComponents.SymbolHighlightsOverlay
{
    public interface ISymbolHighlights
    {
        void Show( Vector2[] coordinates );
        event Action Completed;
    }
}
