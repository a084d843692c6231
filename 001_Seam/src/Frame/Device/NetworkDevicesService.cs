/*
 * Talks to the Seam devices service through a client built from the environment's region, stage,
 * endpoint and app credentials. RegisterDevice copies every IDeviceInfoModel field into a
 * DevicesV1DeviceInfoModel, sends it under this device's id, and keeps retrying in the background
 * until registration succeeds. LinkDevice ties the same device id to a session token. The device
 * id is rebuilt from SeamUtil on each call rather than stored.
 */
using System;
using Frame.Networking;
using Seam.SDK;
using Seam.SDK.Core;
using Seam.SDK.devices;
using Seam.SDK.devices.Model;
using Seam.SDK.devices.Path;
using Seam.SDK.devices.Result;
using UniRx;

namespace Frame.Device
{
    public class NetworkDevicesService : INetworkDevicesService
    {
        /// <summary>
        /// Becomes true only after a successful registration, and nothing here resets it.
        /// </summary>
        public bool Registered { get; private set; }

        private SeamDevices _seamDevicesClient;
        private const string IosVendorIdPrefix = "IOS_VENDOR_ID:";
        private const string AndroidIdPrefix = "ANDROID_ID:";
        private const string UnityDevicedPrefix = "UUID:";

        public NetworkDevicesService(SeamEnvironment environment, SeamOptions options)
        {
            // The client is built once here and reused by every register and link call.
            _seamDevicesClient = SeamDevicesClient.Builder().Build(environment.region, environment.stage, environment.endPoint,
                environment.appId, environment.appSecret, environment.userSecret, options);
        }

        /// <summary>
        /// Same value as GetDeviceId, recomputed on every read.
        /// </summary>
        public string DeviceId => GetDeviceId();

        /// <summary>
        /// The callback runs once, after the first attempt succeeds or fails; retries scheduled
        /// afterwards pass no callback, so callers learn of a later success only through
        /// Registered.
        /// </summary>
        public void RegisterDevice(IDeviceInfoModel deviceInfoModel, Action callback = null)
        {
            var deviceInfoV1 = new DevicesV1DeviceInfoModel
            {
                androidAdvertisingId = deviceInfoModel.AndroidAdvertisingId,
                androidId = deviceInfoModel.AndroidId,
                appVersion = deviceInfoModel.AppVersion,
                batteryLevel = deviceInfoModel.BatteryLevel,
                country = deviceInfoModel.Country,
                device = deviceInfoModel.Device,
                deviceName = deviceInfoModel.DeviceName,
                deviceType = deviceInfoModel.DeviceType,
                graphicsMemorySize = deviceInfoModel.GraphicsMemorySize,
                hardware = deviceInfoModel.Hardware,
                imei = deviceInfoModel.Imei,
                iosAdvertisingId = deviceInfoModel.IosAdvertisingId,
                iosVendorId = deviceInfoModel.IosVendorId,
                ipAddress = deviceInfoModel.IpAddress,
                jailbroken = deviceInfoModel.Jailbroken,
                language = deviceInfoModel.Language,
                macAddress = deviceInfoModel.MacAddress,
                manufacturer = deviceInfoModel.Manufacturer,
                maxCubemapSize = deviceInfoModel.MaxCubemapSize,
                maxTextureSize = deviceInfoModel.MaxTextureSize,
                model = deviceInfoModel.Model,
                npotSupport = deviceInfoModel.NpotSupport,
                operatingSystemFamily = deviceInfoModel.OperatingSystemFamily,
                osVersion = deviceInfoModel.OsVersion,
                platform = deviceInfoModel.Platform,
                processorCount = deviceInfoModel.ProcessorCount,
                processorFrequency = deviceInfoModel.ProcessorFrequency,
                processorType = deviceInfoModel.ProcessorType,
                pushToken = deviceInfoModel.PushToken,
                supportedRenderTargetCount = deviceInfoModel.SupportedRenderTargetCount,
                supports2DArrayTextures = deviceInfoModel.Supports2DArrayTextures,
                supports32bitsIndexBuffer = deviceInfoModel.Supports32bitsIndexBuffer,
                supports3DRenderTextures = deviceInfoModel.Supports3DRenderTextures,
                supports3DTextures = deviceInfoModel.Supports3DTextures,
                supportsAccelerometer = deviceInfoModel.SupportsAccelerometer,
                supportsAudio = deviceInfoModel.SupportsAudio,
                supportsVibration = deviceInfoModel.SupportsVibration,
                systemMemorySize = deviceInfoModel.SystemMemorySize,
                utcOffset = deviceInfoModel.UtcOffset,
                webUserAgent = deviceInfoModel.WebUserAgent,
                buildNumber = deviceInfoModel.BuildNumber,
                unityDeviceUniqueIdentifier = deviceInfoModel.UnityUniqueIdentifier,
                installId = deviceInfoModel.InstallId
            };

            // The payload id is the same prefixed id that LinkDevice sends.
            var input = new DevicesV1DeviceModel
            {
                info = deviceInfoV1,
                id = GetDeviceId()
            };

            _seamDevicesClient.register(input, r =>
                {
                    r.ProcessResult(result =>
                    {
                        // The callback runs before Registered is set, so code inside it still
                        // reads false.
                        callback?.Invoke();
                        Registered = true;
                    }, result =>
                    {
                        callback?.Invoke();
                        // On failure, another attempt starts 10 seconds later with the same model,
                        // and this repeats without limit until one attempt succeeds.
                        Observable.Timer(DateTimeOffset.Now.AddSeconds(10)).Subscribe(_ =>
                        {
                            RegisterDevice(deviceInfoModel);
                        });
                    }, true);
                }
            );
        }


        public void LinkDevice(string sessionToken, Action callback = null)
        {
            var linkPathObject = new LinkPathObject()
            {
                deviceId = GetDeviceId()
            };

            // Success and failure both invoke the same callback, and no retry is made here.
            _seamDevicesClient.link(linkPathObject, sessionToken, r =>
                {
                    ((SeamBaseResult) r).ProcessResult(callback, callback, true);
                }
            );
        }

        /// <summary>
        /// Always prefixes ANDROID_ID: to SeamUtil's id, e.g. abc123 becomes ANDROID_ID:abc123.
        /// </summary>
        public string GetDeviceId()
        {
            return AndroidIdPrefix+SeamUtil.GetDeviceId();
        }
    }
}
