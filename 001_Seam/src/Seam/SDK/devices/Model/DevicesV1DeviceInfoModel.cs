/*
 * A descriptive record of a device: platform and model, app version and build, OS, network and
 * locale details, several identifiers, and its graphics, memory, processor and feature
 * capabilities, all as public properties. It is the info member of DevicesV1DeviceModel, so it
 * travels as nested JSON in register requests and is filled from device lookup responses. No
 * property is checked or derived; each holds whatever was assigned or parsed.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.devices.Model
{
    [JsonSerialization]
    public class DevicesV1DeviceInfoModel
    {
        /// <summary>
        /// The parameterless constructor leaves every property null.
        /// </summary>
        public DevicesV1DeviceInfoModel() {}

        public string platform { get; set; }
        public string model { get; set; }
        public string hardware { get; set; }
        public string device { get; set; }
        public string manufacturer { get; set; }
        public string appVersion { get; set; }
        /// <summary>
        /// Numeric and flag members are nullable, so a value that was never set stays null instead
        /// of reading as 0 or false.
        /// </summary>
        public int? buildNumber { get; set; }
        public string osVersion { get; set; }
        public bool? jailbroken { get; set; }
        public string macAddress { get; set; }
        public string imei { get; set; }
        public string ipAddress { get; set; }
        public string webUserAgent { get; set; }
        public string iosVendorId { get; set; }
        public string iosAdvertisingId { get; set; }
        public string androidId { get; set; }
        public string androidAdvertisingId { get; set; }
        public string pushToken { get; set; }
        public string country { get; set; }
        public string language { get; set; }
        public string utcOffset { get; set; }
        public double? batteryLevel { get; set; }
        public string deviceName { get; set; }
        public string deviceType { get; set; }
        public int? graphicsMemorySize { get; set; }
        public int? maxCubemapSize { get; set; }
        public int? maxTextureSize { get; set; }
        public string npotSupport { get; set; }
        public string operatingSystemFamily { get; set; }
        public int? processorCount { get; set; }
        public int? processorFrequency { get; set; }
        public string processorType { get; set; }
        public int? supportedRenderTargetCount { get; set; }
        public bool? supports2DArrayTextures { get; set; }
        public bool? supports32bitsIndexBuffer { get; set; }
        public bool? supports3DRenderTextures { get; set; }
        public bool? supports3DTextures { get; set; }
        public bool? supportsAccelerometer { get; set; }
        public bool? supportsAudio { get; set; }
        public bool? supportsVibration { get; set; }
        public int? systemMemorySize { get; set; }
        public string unityDeviceUniqueIdentifier { get; set; }
        public string installId { get; set; }
    }
}
