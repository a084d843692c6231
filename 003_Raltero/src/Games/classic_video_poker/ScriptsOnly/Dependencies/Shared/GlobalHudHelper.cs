/*
 * Default width-to-height breakpoints shared by the aspect-based position and scale components.
 */
namespace Games.classic_video_poker.ScriptsOnly.Dependencies.Shared
{
    public static class GlobalHudHelper
    {
        //Width/Medium height
        public static readonly float STANDARD_ASPECT_RATIO = 1.34f;
        //Width/Least height
        public static readonly float WIDEST_ASPECT_RATIO = 1.76f;
    }
}
