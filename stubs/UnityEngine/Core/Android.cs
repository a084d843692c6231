// Stand-in for UnityEngine (Unity engine): AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy; no Java VM here: the app's Android plug-in (the device side) is answered by AndroidDevice from this machine, other calls log and return default
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; Trace("new", args); }
        internal AndroidJavaObject(string className, bool quiet) { m_ClassName = className; }

        protected void Trace(string member, object[] args)
            => Debug.Log($"[no Java VM] {m_ClassName}.{member}({(args == null ? "" : string.Join(", ", args))})");

        T Answer<T>(string member, object[] args)
        {
            if (AndroidDevice.TryAnswer(m_ClassName, member, args, out var value))
                return value is T t ? t : value == null ? default : (T)System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            Trace(member, args);
            return default;
        }

        public void Call(string methodName, params object[] args) => Answer<object>(methodName, args);
        public T Call<T>(string methodName, params object[] args) => Answer<T>(methodName, args);
        public void CallStatic(string methodName, params object[] args) => Answer<object>(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(methodName, args);
        public T Get<T>(string fieldName) { Trace(fieldName, null); return default; }
        public void Set<T>(string fieldName, T val) => Trace(fieldName, new object[] { val });
        public T GetStatic<T>(string fieldName)
        {
            // Only UnityPlayer.currentActivity, read as an object, gives a value here: an
            // android.app.Activity object made without a log line and with no Java behind it. On
            // Android this is the running activity.
            if (typeof(T) == typeof(AndroidJavaObject) && m_ClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (T)(object)new AndroidJavaObject("android.app.Activity", true);
            Trace(fieldName, null);
            return default;
        }
        public void SetStatic<T>(string fieldName, T val) => Trace(fieldName, new object[] { val });
        /// <summary>
        /// Zero pointers, as no JNI reference exists here; on Android these return the object's and
        /// the class's JNI references.
        /// </summary>
        public IntPtr GetRawObject() => IntPtr.Zero;
        public IntPtr GetRawClass() => IntPtr.Zero;
        /// <summary>
        /// Releases nothing, whereas Unity's Dispose frees the Java reference the object holds.
        /// </summary>
        public void Dispose() { }
        public override string ToString() => m_ClassName;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
        /// <summary>
        /// Always null here, whereas Unity's AndroidJavaProxy.Invoke calls the proxy's C# method of
        /// the same name by reflection.
        /// </summary>
        public virtual AndroidJavaObject Invoke(string methodName, object[] args) => null;
    }

    /// <summary>
    /// The device side of the app's Android plug-in (com.raltero.androidplugin), answered from this machine:
    /// system info, the plug-in's shared preferences (kept in memory; <see cref="Reset"/> is a fresh install),
    /// disk and memory figures. Calls of other classes are not answered.
    /// </summary>
    public static class AndroidDevice
    {
        const string Plugin = "com.raltero.androidplugin.";
        static readonly Dictionary<string, object> s_Preferences = new Dictionary<string, object>();

        /// <summary>Forgets the plug-in's shared preferences, as a fresh install.</summary>
        public static void Reset() => s_Preferences.Clear();

        /// <summary>16 hex digits, stable for this machine and user (Android's ANDROID_ID shape).</summary>
        public static string AndroidId => Hash(Environment.MachineName + "/" + Environment.UserName).Substring(0, 16);

        static string Hash(string text) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();

        internal static bool TryAnswer(string className, string method, object[] args, out object value)
        {
            value = null;
            if (className == Plugin + "SystemInfo")
            {
                if (method == "getSystemInfoJson") value = SystemInfoJson();
                else if (method == "getAndroidId") value = AndroidId;
                else return false;
                return true;
            }
            if (className != Plugin + "UnityHelpers") return false;
            switch (method)
            {
                case "addSharedPreference": s_Preferences[(string)args[1]] = args[2]; return true;
                case "getSharedPreferenceAsBoolean":
                case "getSharedPreferenceAsString":
                case "getSharedPreferenceAsInt": s_Preferences.TryGetValue((string)args[1], out value); return true;
                case "getFreeDiskSpace": value = new DriveInfo(Path.GetPathRoot(Path.GetFullPath((string)args[0] ?? "."))).AvailableFreeSpace; return true;
                case "getTotalPss": value = Environment.WorkingSet / 1024; return true;
                case "getInstalledApps":
                case "getReferrer": value = ""; return true;
                case "isExternalStorageGranted": value = true; return true;
                case "isExternalStorageDenied": value = false; return true;
                case "showAlert": Debug.Log($"[device alert] {args[1]}: {args[2]} [{args[3]}]"); return true;
            }
            // setX(activity, value, file) / getX, hasX(activity, file): the plug-in's own preferences
            if (method.StartsWith("set")) { s_Preferences[method.Substring(3)] = args[1]; return true; }
            // (a fresh install is in guest mode: the plug-in's default, the app itself never switches it on before a guest login)
            if (method.StartsWith("get") || method.StartsWith("has"))
            {
                if (!s_Preferences.TryGetValue(method.Substring(3), out value) && method == "getGuestModeEnabled") value = true;
                return true;
            }
            return false;
        }

        static string SystemInfoJson()
        {
            var guid = Hash("ad/" + AndroidId);
            var info = new Dictionary<string, object>
            {
                ["androidId"] = AndroidId,
                ["googleAdId"] = new Guid(Convert.FromHexString(guid.Substring(0, 32))).ToString(),
                ["platform"] = "Android",
                ["model"] = Environment.MachineName,
                ["hardware"] = RuntimeInformation.ProcessArchitecture.ToString(),
                ["device"] = Environment.MachineName,
                ["operating_system"] = RuntimeInformation.OSDescription,
                ["isJailbroken"] = false,
                ["userAgent"] = $"Mozilla/5.0 ({RuntimeInformation.OSDescription}) {RuntimeInformation.FrameworkDescription}",
                ["country"] = RegionInfo.CurrentRegion.TwoLetterISORegionName,
                ["language"] = CultureInfo.CurrentCulture.TwoLetterISOLanguageName,
                ["manufacturer"] = Environment.OSVersion.Platform.ToString(),
            };
            return Newtonsoft.Json.JsonConvert.SerializeObject(info);
        }
    }
}
