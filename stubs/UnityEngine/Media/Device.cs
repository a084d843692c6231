// Stand-in for UnityEngine (Unity engine) device and input: Input (no input here), Touch, TouchPhase, KeyCode,
// Screen, ScreenOrientation, SleepTimeout, Resolution, SystemInfo, DeviceType, Handheld, QualitySettings.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Input always reports no touches, keys, buttons or movement; Screen and QualitySettings keep
    /// whatever values are set, starting from fixed defaults; SystemInfo reads the host through
    /// Environment, RuntimeInformation and the GC, and caches a hashed identifier on first use.
    /// </summary>
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    /// <summary>No input device here: nothing is pressed, there are no touches, the mouse is at zero.</summary>
    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
        public static int touchCount => 0;
        public static Touch[] touches => new Touch[0];
        public static Vector3 mousePosition => Vector3.zero;
        public static Vector3 acceleration => Vector3.zero;
        public static bool anyKey => false;
        public static bool anyKeyDown => false;

        public static Touch GetTouch(int index) =>
            throw new ArgumentException("Index out of bounds.", nameof(index));

        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static bool GetKey(KeyCode key) => false;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetKeyUp(KeyCode key) => false;
        /// <summary>
        /// Returns false for any name in this stub, unlike Unity, which throws an ArgumentException
        /// for a key name it does not know.
        /// </summary>
        public static bool GetKeyDown(string name) => false;
        /// <summary>
        /// Returns 0 for any name in this stub, unlike Unity, which throws an ArgumentException for
        /// an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => 0f;
    }

    public enum ScreenOrientation
    {
        Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }

        public override string ToString() => $"{width} x {height} @ {refreshRate}Hz";
    }

    /// <summary>The screen; its size and orientation are settable so a test can pose a device.</summary>
    public static class Screen
    {
        private static Rect? _safeArea;

        /// <summary>
        /// These are fixed starting sizes, not the real display size that Unity reports.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static float dpi { get; set; } = 96f;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; } = true;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;

        /// <summary>The whole screen unless a safe area has been set.</summary>
        public static Rect safeArea
        {
            get { return _safeArea ?? new Rect(0f, 0f, width, height); }
            set { _safeArea = value; }
        }

        /// <summary>
        /// The refresh rate is always 60 in this stub.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        public static Resolution[] resolutions => new[] { currentResolution };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size takes effect at once, whereas Unity applies a new resolution only when
            // the current frame ends.
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

    public enum OperatingSystemFamily { Other = 0, MacOSX = 1, Windows = 2, Linux = 3 }

    public enum NPOTSupport { None = 0, Restricted = 1, Full = 2 }

    /// <summary>Facts of the machine this runs on; there is no graphics device.</summary>
    public static class SystemInfo
    {
        private static string _deviceUniqueIdentifier;

        public const string unsupportedIdentifier = "n/a";

        /// <summary>Hex SHA-1 of the machine and user name: stable on one machine.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (_deviceUniqueIdentifier == null)
                {
                    using (var sha = SHA1.Create())
                    {
                        var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                        var sb = new StringBuilder();
                        foreach (var b in hash)
                            sb.Append(b.ToString("x2"));
                        _deviceUniqueIdentifier = sb.ToString();
                    }
                }
                return _deviceUniqueIdentifier;
            }
        }

        public static string deviceName => Environment.MachineName;
        public static string deviceModel => RuntimeInformation.OSArchitecture.ToString();
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string operatingSystem => RuntimeInformation.OSDescription;

        public static OperatingSystemFamily operatingSystemFamily =>
            RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? OperatingSystemFamily.Windows
            : RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? OperatingSystemFamily.MacOSX
            : RuntimeInformation.IsOSPlatform(OSPlatform.Linux) ? OperatingSystemFamily.Linux
            : OperatingSystemFamily.Other;

        public static int processorCount => Environment.ProcessorCount;
        public static int processorFrequency => 0;
        public static string processorType => RuntimeInformation.ProcessArchitecture.ToString();
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        /// <summary>-1: no battery level known.</summary>
        public static float batteryLevel => -1f;

        public static int graphicsMemorySize => 0;
        public static int maxTextureSize => 0;
        public static int maxCubemapSize => 0;
        public static NPOTSupport npotSupport => NPOTSupport.None;
        public static int supportedRenderTargetCount => 0;
        public static bool supports2DArrayTextures => false;
        public static bool supports32bitsIndexBuffer => false;
        public static bool supports3DRenderTextures => false;
        public static bool supports3DTextures => false;
        public static bool supportsAccelerometer => false;
        public static bool supportsAudio => false;
        public static bool supportsVibration => false;
    }

    public static class Handheld
    {
        /// <summary>Stand-in: how many times Vibrate was called.</summary>
        public static int vibrateCount { get; private set; }

        public static void Vibrate() => vibrateCount++;
    }

    public static class QualitySettings
    {
        public static float lodBias { get; set; } = 1f;
        public static int vSyncCount { get; set; } = 1;
        public static int antiAliasing { get; set; }
    }
}
