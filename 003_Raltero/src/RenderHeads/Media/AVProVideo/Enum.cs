/*
 * Groups the small value types that describe video media and its playback. They cover alpha and
 * stereo packing layouts, orientation, stereo eye, projection mapping and streaming format, with
 * per-platform backend choices nested in static classes for Android and WebGL.
 */
namespace RenderHeads.Media.AVProVideo
{
    public enum AlphaPacking
    {
        None,
        TopBottom,
        LeftRight
    }

    public static class Android
    {
        public enum VideoApi
        {
            /// <summary>
            /// The Android API values start explicitly at 1, so neither member has the default
            /// value 0. A zeroed VideoApi field matches no member.
            /// </summary>
            MediaPlayer = 1,

            ExoPlayer = 2
        }
    }
    public enum FileFormat
    {
        Unknown,
        HLS,        // .m3u8
        DASH,       // .mpd
        SmoothStreaming // .ism
    }
    public enum Orientation
    {
        Landscape,
        LandscapeFlipped,
        Portrait,
        PortraitFlipped
    }

    public enum StereoEye
    {
        Both,
        Left,
        Right,
    }

    public enum StereoPacking
    {
        None,
        TopBottom,
        LeftRight,
        CustomUV,
    }

    public struct TimeRange
    {
        public float startTime;
        public float duration;
    }

    public enum VideoMapping
    {
        Unknown,        // Not specified
        Normal,         // Flat projection
        EquiRectangular360,
        EquiRectangular180,
        CubeMap3x2
    }
    public static class WebGL
    {
        public enum ExternalLibrary
        { 
            None,
            DashJs,
            HlsJs,
            Custom
        }
    }
}
