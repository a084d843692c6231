/*
 * Default width-to-height thresholds for the aspect-ratio HUD components.
 */
namespace IxnoLio.GlobalHud
{
    public static class GlobalHudHelper
    {
        public static readonly float STANDARD_ASPECT_RATIO = 1.34f;
        public static readonly float WIDEST_ASPECT_RATIO = 1.76f;
    }
}
