// Stand-in for UnityEngine (Unity engine): ISerializationCallbackReceiver, Profiling, TestTools, Diagnostics and other small core pieces
using System;

namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static bool enabled { get; set; }
        public static void BeginSample(string name) { }
        public static void BeginSample(string name, Object targetObject) { }
        public static void EndSample() { }
        public static long GetTotalAllocatedMemoryLong() => GC.GetTotalMemory(false);
        public static long GetMonoUsedSizeLong() => GC.GetTotalMemory(false);
        public static long GetMonoHeapSizeLong() => GC.GetTotalMemory(false);
        public static long GetTotalReservedMemoryLong() => GC.GetTotalMemory(false);
    }
}

namespace UnityEngine.TestTools
{
    /// <summary>Marks a play-mode test written as a coroutine (IEnumerator).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class UnityTestAttribute : Attribute { }
}

namespace UnityEngine.Diagnostics
{
    public enum ForcedCrashCategory { AccessViolation = 0, FatalError = 1, Abort = 2, PureVirtualFunction = 3, MonoAbort = 4 }

    public static class Utils
    {
        /// <summary>Ends the process at once, as the engine's forced crash does.</summary>
        public static void ForceCrash(ForcedCrashCategory crashCategory) => Environment.FailFast("ForceCrash: " + crashCategory);
        public static void NativeAssert(string message) => Debug.LogError(message);
        public static void NativeError(string message) => Debug.LogError(message);
        public static void NativeWarning(string message) => Debug.LogWarning(message);
    }
}
