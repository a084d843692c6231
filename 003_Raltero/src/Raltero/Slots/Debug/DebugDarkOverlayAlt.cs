/*
 * Debug button that shows the injected maskable dark overlay with one (1, 1) vector and a zero
 * vector.
 */
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Debug
{
    public class DebugDarkOverlayAlt : MonoBehaviour
    {
        [Inject] private MaskableDarkOverlayView darkOverlayViewAlt;
        public void Show()
        {
            darkOverlayViewAlt.Show(new[] {new Vector2(1.0f, 1.0f)}, new Vector2());
        }
    }
}
