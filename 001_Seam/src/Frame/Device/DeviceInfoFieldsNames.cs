/*
 * Holds the string keys that name device-information fields: identity, ad and vendor identifiers,
 * locale, battery, graphics and processor capabilities, memory, and install id. Every member is a
 * compile-time constant, so callers that compare or index by them get the literal values inlined.
 * Most keys are camelCase, and the notes above some entries say which operating systems supply
 * that field.
 */
namespace Frame.Device
{
    public class DeviceInfoFieldsNames
    {
        /// <summary>
        /// Core identity of the device and the app build.
        /// </summary>
        public const string Platform = "platform";
        public const string Model = "model";
        public const string Hardware = "hardware";
        public const string Device = "device";
        public const string Manufacturer = "manufacturer";
        public const string AppVersion = "appVersion";

        // iOS and android
        public const string OsVersion = "osVersion";

        // we calculate this in iOS and obtain it in android
        public const string Jailbroken = "isJailbroken";

        // only android
        public const string MacAddress = "macAddress";

        // only android
        public const string IpAddress = "ipAddress";

        public const string UserAgent = "userAgent";

        // only ios
        public const string IosVendorId = "vendorId";

        // ios
        public const string IosAdvertisingId = "idForAdvertising";

        // android 1
        public const string GoogleAdId = "googleAdId";

        // android 2
        public const string AndroidId = "androidId";

        // android 3
        public const string AndroidAdvertisingId = "androidAdvertisingId";

        // ios and android
        public const string PushToken = "pushToken";

        /// <summary>
        /// Locale fields plus the device's offset from UTC.
        /// </summary>
        public const string Country = "country";
        public const string Language = "language";
        public const string UtcOffset = "utcOffset";

        public const string BatteryLevel = "batteryLevel";

        // android and ios
        public const string DeviceName = "deviceName";

        // android and ios
        public const string DeviceType = "deviceType";

        /// <summary>
        /// Graphics capability fields.
        /// </summary>
        public const string GraphicsMemorySize = "graphicsMemorySize";
        public const string MaxCubemapSize = "maxCubemapSize";
        public const string MaxTextureSize = "maxTextureSize";
        public const string NPOTSupport = "npotSupport";
        /// <summary>
        /// Written in snake case, unlike the camelCase keys around it, so anything matching this
        /// key must use it exactly as spelled.
        /// </summary>
        public const string OperatingSystem = "operating_system";

        // processor count for both android and ios
        public const string ProcessorCount = "processorCount";

        public const string ProcessorFrequency = "processorFrequency";
        public const string ProcessorType = "processorType";
        /// <summary>
        /// Render-target, texture, index-buffer, sensor, audio and vibration support flags, one
        /// capability per key.
        /// </summary>
        public const string SupportedRenderTargetCount = "supportedRenderTargetCount";
        public const string Supports2DArrayTextures = "supports2DArrayTextures";
        public const string Supports32BitsIndexBuffer = "supports32BitsIndexBuffer";
        public const string Supports3DRenderTextures = "supports3DRenderTextures";
        public const string Supports3DTextures = "supports3DTextures";
        public const string SupportsAccelerometer = "supportsAccelerometer";
        public const string SupportsAudio = "supportsAudio";
        public const string SupportsVibration = "supportsVibration";
        /// <summary>
        /// Total system memory, separate from the graphics memory size above.
        /// </summary>
        public const string SystemMemorySize = "systemMemorySize";

        public const string InstallId = "installId";
    }
}
