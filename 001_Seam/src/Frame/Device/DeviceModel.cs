namespace Frame.Device
{
    /// <summary>
    /// List of devices supported by the device info service.
    /// </summary>
    public class DeviceModel
    {
        /// <summary>
        /// Model values mix Apple device names with the generic "tablet" and "phone".
        /// </summary>
        public const string iPod = "iPod";
        public const string iPad = "iPad";
        public const string iPhone = "iPhone";
        public const string tablet = "tablet";
        public const string phone = "phone";
    }
}
