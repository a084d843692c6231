/*
 * Reads a device identifier by calling a static Java method on an Android plugin class, passing
 * the current activity; GetDeviceId simply delegates to it.
 */
namespace Seam.SDK {
    public class SeamUtil {
        
        public static string GetNativeAndroidId() {
            return Frame.Plugins.Android.CallJava.CallStatic<string>("com.raltero.androidplugin.SystemInfo", "getAndroidId",
                Frame.Plugins.Android.CallJava.CurrentActivity);
        }

        public static string GetDeviceId() {
            return GetNativeAndroidId();
        }
    }
}
