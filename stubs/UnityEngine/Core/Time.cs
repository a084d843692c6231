// Stand-in for UnityEngine (Unity engine): Time (simulated clock advanced by EngineLoop.RunFrame)
namespace UnityEngine
{
    public static class Time
    {
        static double s_Time, s_UnscaledTime, s_FixedTime, s_LevelLoadTime;

        public static float time => (float)s_Time;
        public static double timeAsDouble => s_Time;
        public static float unscaledTime => (float)s_UnscaledTime;
        public static double unscaledTimeAsDouble => s_UnscaledTime;
        public static float deltaTime { get; private set; } = 1f / 60f;
        public static float unscaledDeltaTime { get; private set; } = 1f / 60f;
        /// <summary>
        /// Returns the raw scaled deltaTime, while Unity smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        public static float fixedTime => (float)s_FixedTime;
        internal static double fixedTimeAsDouble => s_FixedTime;
        /// <summary>
        /// This value is only stored: BeginFrame never caps dt by it, while Unity limits deltaTime
        /// to this value.
        /// </summary>
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static bool inFixedTimeStep { get; internal set; }
        public static int frameCount { get; private set; }
        public static int renderedFrameCount => frameCount;
        static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();
        /// <summary>The wall clock since start (as in the engine), so time-outs measured with it match real I/O.</summary>
        public static float realtimeSinceStartup => (float)s_Clock.Elapsed.TotalSeconds;
        public static double realtimeSinceStartupAsDouble => s_Clock.Elapsed.TotalSeconds;
        public static float timeSinceLevelLoad => (float)(s_Time - s_LevelLoadTime);
        public static int captureFramerate { get; set; }

        internal static void BeginFrame(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
        }
        internal static void StepFixed() => s_FixedTime += fixedDeltaTime;
        internal static void EndFrame()
        {
            s_Time += deltaTime;
            s_UnscaledTime += unscaledDeltaTime;
            frameCount++;
        }
        internal static void MarkLevelLoad() => s_LevelLoadTime = s_Time;
        internal static void Reset()
        {
            s_Time = s_UnscaledTime = s_FixedTime = s_LevelLoadTime = 0;
            frameCount = 0;
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = 1f / 60f;
        }
    }
}
