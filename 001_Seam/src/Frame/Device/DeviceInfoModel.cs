/*
 * Plain mutable record of device, app and hardware facts; DeviceInfoService fills it once, and
 * NetworkDevicesService copies its fields into the registration payload. Every property is an
 * auto-property except AppVersionWithBuildNumber, which is recomputed on each read.
 */
namespace Frame.Device
{
    public class DeviceInfoModel : IDeviceInfoModel
    {
        public string Platform { get; set; }

        public string Model { get; set; }

        public string Hardware { get; set; }

        public string Device { get; set; }

        public string Manufacturer { get; set; }

        public string AppVersion { get; set; }

        public int BuildNumber { get; set; }

        /// <summary>
        /// Joins version and build with a dot, e.g. AppVersion 1.4 and BuildNumber 27 give 1.4.27.
        /// </summary>
        public string AppVersionWithBuildNumber => $"{AppVersion}.{BuildNumber}";

        public string OsVersion { get; set; }

        /// <summary>
        /// False when the native info lacks isJailbroken, because the loader then falls back to the
        /// default value.
        /// </summary>
        public bool Jailbroken { get; set; }

        /// <summary>
        /// DeviceInfoService formats this as colon-separated pairs, or leaves it empty when no
        /// interface qualifies.
        /// </summary>
        public string MacAddress { get; set; }

        /// <summary>
        /// Imei, IosVendorId and IosAdvertisingId are not assigned by DeviceInfoService, so they
        /// stay null when the model is filled there.
        /// </summary>
        public string Imei { get; set; }

        public string IpAddress { get; set; }

        public string WebUserAgent { get; set; }

        public string IosVendorId { get; set; }

        public string IosAdvertisingId { get; set; }

        public string AndroidId { get; set; }

        public string AndroidAdvertisingId { get; set; }

        public string PushToken { get; set; }

        public string Country { get; set; }

        public string Language { get; set; }

        /// <summary>
        /// Holds TimeSpan text such as 02:00:00 or -05:00:00.
        /// </summary>
        public string UtcOffset { get; set; }

        public double BatteryLevel { get; set; }

        public string DeviceName { get; set; }

        public string DeviceType { get; set; }

        public int GraphicsMemorySize { get; set; }

        public int MaxCubemapSize { get; set; }

        public int MaxTextureSize { get; set; }

        public string NpotSupport { get; set; }

        public string OperatingSystemFamily { get; set; }

        public int ProcessorCount { get; set; }

        public int ProcessorFrequency { get; set; }

        public string ProcessorType { get; set; }

        public int SupportedRenderTargetCount { get; set; }

        public bool Supports2DArrayTextures { get; set; }

        public bool Supports32bitsIndexBuffer { get; set; }

        public bool Supports3DRenderTextures { get; set; }

        public bool Supports3DTextures { get; set; }

        public bool SupportsAccelerometer { get; set; }

        public bool SupportsAudio { get; set; }

        public bool SupportsVibration { get; set; }

        public int SystemMemorySize { get; set; }

        public string UnityUniqueIdentifier { get; set; }

        public string InstallId { get; set; }
    }
}
