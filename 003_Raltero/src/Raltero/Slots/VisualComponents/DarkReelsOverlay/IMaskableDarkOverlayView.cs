/*
 * Shows a dark reel overlay, optionally at given points with tile info, or plainly, and hides it.
 */
using UnityEngine;

namespace Raltero.Slots.VisualComponents.DarkReelsOverlay
{
    public interface IMaskableDarkOverlayView
    {
        void Show(Vector2[] points, Vector2 tileInfo);
        void Show(Vector2[] points);
        void Show();
        void Hide();
    }
}
