// Stand-in for UnityEngine (Unity engine): Application, RuntimePlatform, SystemLanguage, NetworkReachability
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20,
        PS4 = 25, XboxOne = 27, tvOS = 31, Switch = 32
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = Hugarian
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public enum ApplicationInstallMode { Unknown, Store, DeveloperBuild, Adhoc, Enterprise, Editor }
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        static readonly string s_Root = Path.Combine(Path.GetTempPath(), "unity-standin");

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public delegate void LowMemoryCallback();

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;
        public static event Func<bool> wantsToQuit;
        public static event Action<bool> focusChanged;
        public static event Action<string> deepLinkActivated;
        public static event LowMemoryCallback lowMemory;

        internal static void RaiseLogMessage(string condition, string stackTrace, LogType type)
        {
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        /// <summary>
        /// Fixed values whatever the host is, so code that branches on Android, iOS, the editor or
        /// a mobile platform never takes those branches here.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => false;
        public static bool isConsolePlatform => false;
        public static bool isFocused => true;
        public static bool isBatchMode => true;
        public static bool genuine => true;
        public static bool genuineCheckAvailable => false;
        public static ApplicationInstallMode installMode => ApplicationInstallMode.DeveloperBuild;
        /// <summary>
        /// Fixed to English and to a local network, while Unity reports the device's language and
        /// its current connection.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string version { get; } = "1.0.0";
        public static string identifier { get; } = "com.example.app";
        public static string productName { get; } = "App";
        public static string companyName { get; } = "Company";
        public static string unityVersion => "2019.4.0f1";
        public static string buildGUID => "00000000000000000000000000000000";
        public static string absoluteURL => "";
        public static string cloudProjectId => "";

        public static string dataPath => Folder("Data");
        /// <summary>What the build ships: the bundles folder (AssetBundle.LocalFolder) once the start sets it.</summary>
        public static string streamingAssetsPath => AssetBundle.LocalFolder ?? Folder("StreamingAssets");
        public static string persistentDataPath => Folder("Persistent");
        public static string temporaryCachePath => Folder("Cache");
        static string Folder(string name) { var p = Path.Combine(s_Root, name); Directory.CreateDirectory(p); return p; }

        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

        /// <summary>URLs passed to OpenURL, in order (nothing is opened).</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        public static void OpenURL(string url) => OpenedURLs.Add(url);

        /// <summary>Set by Quit (the process keeps running).</summary>
        public static bool QuitRequested { get; private set; }
        public static void Quit() => Quit(0);
        public static void Quit(int exitCode)
        {
            if (wantsToQuit != null) foreach (Func<bool> f in wantsToQuit.GetInvocationList()) if (!f()) return;
            QuitRequested = true;
            quitting?.Invoke();
        }
        /// <summary>
        /// Always true, even for a scene that does not exist; Unity answers false for scenes
        /// missing from the build.
        /// </summary>
        public static bool CanStreamedLevelBeLoaded(string levelName) => true;
        public static bool CanStreamedLevelBeLoaded(int levelIndex) => true;
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod) => false;
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        internal static void RaiseFocusChanged(bool focus) => focusChanged?.Invoke(focus);
        internal static void RaiseDeepLink(string url) => deepLinkActivated?.Invoke(url);
        internal static void RaiseLowMemory() => lowMemory?.Invoke();
    }
}
