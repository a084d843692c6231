namespace Frame.Device
{
    /// <summary>
    /// List of platforms supported by the device info service
    /// </summary>
    public class DevicePlatform
    {
        /// <summary>
        /// Platform values as lower-case strings; Amazon has its own value apart from Android.
        /// </summary>
        public const string Android = "android";
        public const string iOS = "ios";
        public const string Amazon = "amazon";
    }
}
