/*
 * Exposes Android-side helpers as static C# members: each one forwards a fixed Java class name, a
 * method name and its arguments to CallJava.CallStatic and returns the result directly, so every
 * getter makes a fresh native call and nothing is cached. Most calls pass the current activity and
 * CustomPreferencesFileName, so that property must be set before those calls to reach the intended
 * preferences file. System info comes from one Java class, and everything else comes from
 * UnityHelpers.
 */
using Frame.Plugins.Android;

namespace Frame.Device
{
    public static class DeviceInfoAndroidWrapper
    {
        private const string UnityHelpersClassName = "com.raltero.androidplugin.UnityHelpers";

        /// <summary>
        /// Passed as the last argument to every preference-backed call; until it is set, null is
        /// passed.
        /// </summary>
        public static string CustomPreferencesFileName { get; set; }

        public static string SystemInfo => CallJava.CallStatic<string>(
            "com.raltero.androidplugin.SystemInfo", "getSystemInfoJson", CallJava.CurrentActivity, CustomPreferencesFileName);

        public static string Referrer => CallJava.CallStatic<string>(UnityHelpersClassName, "getReferrer", CallJava.CurrentActivity,
            CustomPreferencesFileName);

        /// <summary>
        /// Passes the separator in place of the preferences file name.
        /// </summary>
        public static string GetInstalledPackages(string separatedBy) => CallJava.CallStatic<string>(UnityHelpersClassName, "getInstalledApps",
            CallJava.CurrentActivity, separatedBy);

        public static bool GuestModeEnabled
        {
            get => CallJava.CallStatic<bool>(UnityHelpersClassName, "getGuestModeEnabled", CallJava.CurrentActivity,
                CustomPreferencesFileName);
            // Setters pass the value between the activity and the preferences file name, keeping
            // the same argument order as the getter with the value inserted.
            set => CallJava.CallStatic(UnityHelpersClassName, "setGuestModeEnabled", CallJava.CurrentActivity, value,
                CustomPreferencesFileName);
        }

        public static string SEAMUserId
        {
            get
            {
                return CallJava.CallStatic<string>(UnityHelpersClassName, "getSEAMUserId", CallJava.CurrentActivity, CustomPreferencesFileName);
            }
            set
            {
                CallJava.CallStatic(UnityHelpersClassName, "setSEAMUserId", CallJava.CurrentActivity, value, CustomPreferencesFileName);
            }
        }

        /// <summary>
        /// Read and written with the same preferences file argument as the user id and the guest
        /// mode values.
        /// </summary>
        public static string SEAMSessionToken
        {
            get
            {
                return CallJava.CallStatic<string>(UnityHelpersClassName, "getSEAMSessionToken", CallJava.CurrentActivity,
                    CustomPreferencesFileName);
            }
            set
            {
                CallJava.CallStatic(UnityHelpersClassName, "setSEAMSessionToken", CallJava.CurrentActivity, value, CustomPreferencesFileName);
            }
        }

        /// <summary>
        /// The getter and the setter use different Java method names, hasSEAMFacebook and
        /// setSEAMFacebook.
        /// </summary>
        public static bool SEAMHasFacebook
        {
            get
            {
                return CallJava.CallStatic<bool>(UnityHelpersClassName, "hasSEAMFacebook", CallJava.CurrentActivity, CustomPreferencesFileName);
            }
            set
            {
                CallJava.CallStatic(UnityHelpersClassName, "setSEAMFacebook", CallJava.CurrentActivity, value, CustomPreferencesFileName);
            }
        }

        /// <summary>
        /// LaunchWebView, ShowAlert and the external storage calls pass the activity but no
        /// preferences file name.
        /// </summary>
        public static void LaunchWebView(string url)
        {
            CallJava.CallStatic(UnityHelpersClassName, "launchWebView", CallJava.CurrentActivity, url);
        }

        public static ulong GetFreeDiskspace(string filePath)
        {
            // No activity is passed here, and the signed Java long result is converted to ulong by
            // a cast.
            return (ulong) CallJava.CallStatic<long>(UnityHelpersClassName, "getFreeDiskSpace", filePath);
        }

        public static long RealMemoryUsed
        {
            get
            {
                // Scales the native figure by 1024 in long arithmetic, e.g. 2048 becomes 2097152.
                return CallJava.CallStatic<long>(UnityHelpersClassName, "getTotalPss") * 1024;
            }
        }

        public static void ShowAlert(string title, string body, string cancelButtonTitle)
        {
            CallJava.CallStatic(UnityHelpersClassName, "showAlert", CallJava.CurrentActivity, title, body, cancelButtonTitle);
        }

        public static bool IsExternalStorageGranted()
        {
            return CallJava.CallStatic<bool>(UnityHelpersClassName, "isExternalStorageGranted", CallJava.CurrentActivity);
        }

        public static bool IsExternalStorageDenied()
        {
            return CallJava.CallStatic<bool>(UnityHelpersClassName, "isExternalStorageDenied", CallJava.CurrentActivity);
        }

        /// <summary>
        /// Stored beside GuestModeEnabled and passed the same preferences file argument.
        /// </summary>
        public static string GuestModeSeed
        {
            get
            {
                return CallJava.CallStatic<string>(UnityHelpersClassName, "getGuestModeSeed", CallJava.CurrentActivity, CustomPreferencesFileName);
            }
            set
            {
                CallJava.CallStatic(UnityHelpersClassName, "setGuestModeSeed", CallJava.CurrentActivity, value, CustomPreferencesFileName);
            }
        }

        public static void RequestExternalStorage()
        {
            CallJava.CallStatic(UnityHelpersClassName, "requestExternalStorage", CallJava.CurrentActivity);
        }

        public static void OpenAppSettings()
        {
            CallJava.CallStatic(UnityHelpersClassName, "openAppSettings", CallJava.CurrentActivity);
        }

        /// <summary>
        /// Each getter calls its own typed Java method, while the matching setters all call
        /// addSharedPreference with the key, the value and the file name, differing only in the
        /// type of the value passed.
        /// </summary>
        public static bool GetSharedPreferenceBoolean(string key)
        {
            return CallJava.CallStatic<bool>(UnityHelpersClassName, "getSharedPreferenceAsBoolean", CallJava.CurrentActivity, key, CustomPreferencesFileName);
        }

        public static void SetSharedPreferenceBoolean(string key, bool value)
        {
            CallJava.CallStatic(UnityHelpersClassName, "addSharedPreference", CallJava.CurrentActivity, key, value, CustomPreferencesFileName);
        }

        public static string GetSharedPreferenceString(string key)
        {
            return CallJava.CallStatic<string>(UnityHelpersClassName, "getSharedPreferenceAsString", CallJava.CurrentActivity, key, CustomPreferencesFileName);
        }

        public static void SetSharedPreferenceString(string key, string value)
        {
            CallJava.CallStatic(UnityHelpersClassName, "addSharedPreference", CallJava.CurrentActivity, key, value, CustomPreferencesFileName);
        }

        public static int GetSharedPreferenceInt(string key)
        {
            return CallJava.CallStatic<int>(UnityHelpersClassName, "getSharedPreferenceAsInt", CallJava.CurrentActivity, key, CustomPreferencesFileName);
        }

        public static void SetSharedPreferenceInt(string key, int value)
        {
            CallJava.CallStatic(UnityHelpersClassName, "addSharedPreference", CallJava.CurrentActivity, key, value, CustomPreferencesFileName);
        }
    }
}
