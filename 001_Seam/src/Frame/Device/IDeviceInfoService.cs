/*
 * IDeviceInfoModel is a flat, mutable record of platform, app version, hardware capability,
 * identifier, locale and battery values. IDeviceInfoService hands one out through GetDeviceInfo,
 * and INetworkDevicesService.RegisterDevice takes this model as its argument.
 */
namespace Frame.Device
{
	public interface IDeviceInfoModel
	{
        string Platform { get; set; }
        string Model { get; set; }
        string Hardware { get; set; }
        string Device { get; set; }
        string Manufacturer { get; set; }
        string AppVersion { get; set; }
        int BuildNumber { get; set; }
        /// <summary>
        /// This is read-only, unlike AppVersion and BuildNumber, which both have setters.
        /// </summary>
        string AppVersionWithBuildNumber { get; }
        string OsVersion { get; set; }
        bool Jailbroken { get; set; }
        /// <summary>
        /// The identifier fields from here on are plain read-write strings with no format
        /// constraint.
        /// </summary>
        string MacAddress { get; set; }
        string Imei { get; set; }
        string IpAddress { get; set; }
        string WebUserAgent { get; set; }
        string IosVendorId { get; set; }
        string IosAdvertisingId { get; set; }
        string AndroidId { get; set; }
        string AndroidAdvertisingId { get; set; }
        string PushToken { get; set; }
        string Country { get; set; }
        string Language { get; set; }
        /// <summary>
        /// UtcOffset is a string, so any arithmetic on it needs parsing first.
        /// </summary>
        string UtcOffset { get; set; }
        /// <summary>
        /// BatteryLevel is a double, and this interface does not fix its scale.
        /// </summary>
        double BatteryLevel { get; set; }
        string DeviceName { get; set; }
        string DeviceType { get; set; }
        int GraphicsMemorySize { get; set; }
        int MaxCubemapSize { get; set; }
        int MaxTextureSize { get; set; }
        /// <summary>
        /// NpotSupport and OperatingSystemFamily are strings, not enums.
        /// </summary>
        string NpotSupport { get; set; }
        string OperatingSystemFamily { get; set; }
        int ProcessorCount { get; set; }
        int ProcessorFrequency { get; set; }
        string ProcessorType { get; set; }
        int SupportedRenderTargetCount { get; set; }
        bool Supports2DArrayTextures { get; set; }
        bool Supports32bitsIndexBuffer { get; set; }
        bool Supports3DRenderTextures { get; set; }
        bool Supports3DTextures { get; set; }
        bool SupportsAccelerometer { get; set; }
        bool SupportsAudio { get; set; }
        bool SupportsVibration { get; set; }
        int SystemMemorySize { get; set; }
        string UnityUniqueIdentifier { get; set; }
        string InstallId { get; set; }
    }

	public interface IDeviceInfoService
	{
		IDeviceInfoModel GetDeviceInfo();
	}
}
