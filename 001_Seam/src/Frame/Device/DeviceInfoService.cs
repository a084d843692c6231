/*
 * Builds one DeviceInfoModel snapshot when Zenject calls the injected Init method. Native fields
 * come from the INativeInterface system info dictionary; the rest come from Unity's SystemInfo and
 * Application, .NET networking, and a build number file in streaming assets. Loading runs only at
 * that point, so values such as battery level reflect injection time, and GetDeviceInfo hands
 * every caller the same instance. Native keys that are missing fall back to default values rather
 * than failing.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using Frame.Logger;
using UnityEngine;
using Zenject;

namespace Frame.Device
{
    public class DeviceInfoService : IDeviceInfoService
    {
        private readonly IDeviceInfoModel _deviceInfo = new DeviceInfoModel();
        private INativeInterface _nativeInterface;

        [Inject]
        public void Init(INativeInterface nativeInterface)
        {
            _nativeInterface = nativeInterface;
            // _nativeInterface must be assigned first, because LoadDeviceInfo reads its SystemInfo
            // immediately.
            LoadDeviceInfo();
        }

        public IDeviceInfoModel GetDeviceInfo()
        {
            return _deviceInfo;
        }

        private void LoadDeviceInfo()
        {
            // Read once and reused for every native key below.
            var systemInfo = _nativeInterface.SystemInfo;

            _deviceInfo.AndroidId = TryGetNativeSystemInfo<string>("androidId", systemInfo);
            _deviceInfo.AndroidAdvertisingId = TryGetNativeSystemInfo<string>("googleAdId", systemInfo);
            _deviceInfo.Platform = TryGetNativeSystemInfo<string>("platform", systemInfo);
            _deviceInfo.Model = TryGetNativeSystemInfo<string>("model", systemInfo);
            _deviceInfo.Hardware = TryGetNativeSystemInfo<string>("hardware", systemInfo);
            _deviceInfo.Device = TryGetNativeSystemInfo<string>("device", systemInfo);
            _deviceInfo.OsVersion = TryGetNativeSystemInfo<string>("operating_system", systemInfo);
            _deviceInfo.Jailbroken = TryGetNativeSystemInfo<bool>("isJailbroken", systemInfo);
            _deviceInfo.WebUserAgent = TryGetNativeSystemInfo<string>("userAgent", systemInfo);
            _deviceInfo.Country = TryGetNativeSystemInfo<string>("country", systemInfo);
            _deviceInfo.Language = TryGetNativeSystemInfo<string>("language", systemInfo);
            _deviceInfo.Manufacturer = TryGetNativeSystemInfo<string>("manufacturer", systemInfo);
            // No push token is gathered here, so the field starts empty.
            _deviceInfo.PushToken = string.Empty;
            // Offset of local time at this moment, e.g. 01:00:00 for UTC+1.
            _deviceInfo.UtcOffset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).ToString();
            _deviceInfo.MacAddress = GetMacAddress();
            _deviceInfo.IpAddress = GetLocalIPAddress();
            _deviceInfo.AppVersion = Application.version;
            _deviceInfo.BuildNumber = ReadBuildNumber();
            _deviceInfo.BatteryLevel = SystemInfo.batteryLevel;
            _deviceInfo.DeviceName = SystemInfo.deviceName;
            _deviceInfo.DeviceType = SystemInfo.deviceType.ToString();
            _deviceInfo.GraphicsMemorySize = SystemInfo.graphicsMemorySize;
            _deviceInfo.MaxCubemapSize = SystemInfo.maxCubemapSize;
            _deviceInfo.MaxTextureSize = SystemInfo.maxTextureSize;
            _deviceInfo.NpotSupport = SystemInfo.npotSupport.ToString();
            _deviceInfo.OperatingSystemFamily = SystemInfo.operatingSystemFamily.ToString();
            _deviceInfo.ProcessorCount = SystemInfo.processorCount;
            _deviceInfo.ProcessorFrequency = SystemInfo.processorFrequency;
            _deviceInfo.ProcessorType = SystemInfo.processorType;
            _deviceInfo.SupportedRenderTargetCount = SystemInfo.supportedRenderTargetCount;
            _deviceInfo.Supports2DArrayTextures = SystemInfo.supports2DArrayTextures;
            _deviceInfo.Supports32bitsIndexBuffer = SystemInfo.supports32bitsIndexBuffer;
            _deviceInfo.Supports3DRenderTextures = SystemInfo.supports3DRenderTextures;
            _deviceInfo.Supports3DTextures = SystemInfo.supports3DTextures;
            _deviceInfo.SupportsAccelerometer = SystemInfo.supportsAccelerometer;
            _deviceInfo.SupportsAudio = SystemInfo.supportsAudio;
            _deviceInfo.SupportsVibration = SystemInfo.supportsVibration;
            _deviceInfo.SystemMemorySize = SystemInfo.systemMemorySize;
            _deviceInfo.UnityUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
            _deviceInfo.InstallId = TryGetNativeSystemInfo<string>("installId", systemInfo);
        }

        /// <summary>
        /// A missing key yields default(T), which is null for strings and false for bools; a
        /// present value must already have type T, or the unboxing cast throws
        /// InvalidCastException.
        /// </summary>
        private T TryGetNativeSystemInfo<T>(string fieldName, System.Collections.Generic.IDictionary<string, object> systemInfo)
        {
            if (systemInfo.ContainsKey(fieldName))
            {
                return (T) systemInfo[fieldName];
            }

            return default;
        }
        
        /// <summary>
        /// Picks the first IPv4 address in this host's DNS entry; any exception during the lookup
        /// is logged as a warning and an empty string is returned.
        /// </summary>
        private string GetLocalIPAddress()
        {
            string ip = string.Empty;
            try
            {
                IPHostEntry host;
                host = Dns.GetHostEntry(Dns.GetHostName());
                foreach (IPAddress address in host.AddressList)
                {
                    if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        ip = address.ToString();
                        break;
                    }
                }
            }
            catch (Exception)
            {
                RalteroLog.LogWarning("Can't get IP Address");
            }

            return ip;
        }

        private string GetMacAddress()
        {
            // Takes the first interface that is up, is not loopback, and whose address does not
            // start with 0000; an empty address also passes this check.
            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.OperationalStatus == OperationalStatus.Up &&
                    networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    var address = networkInterface.GetPhysicalAddress().ToString();
                    if (!address.StartsWith("0000") || address == string.Empty)
                    {
                        // Puts a colon after every two characters except the last pair, e.g.
                        // A1B2C3D4E5F6 becomes A1:B2:C3:D4:E5:F6.
                        return Regex.Replace(address, ".{2}(?!$)", "$0:");
                    }
                }
            }
            return string.Empty;
        }

        private const string buildNumberFileName = "buildNumber.txt";

        private int ReadBuildNumber()
        {
            int buildNumber = 0;
            var filePath = System.IO.Path.Combine(Application.streamingAssetsPath, buildNumberFileName);
            if (filePath.Contains("://") || filePath.Contains(":///"))
            {
                var www = new WWW(filePath);
                // Spins on the calling thread until the request finishes, so Init does not return
                // before the file has been read.
                while (!www.isDone)
                {
                }

                if (string.IsNullOrEmpty(www.error))
                {
                    // TryParse leaves 0 when the text is not an integer, so a malformed file gives
                    // build number 0.
                    int.TryParse(www.text.Trim(), out buildNumber);
                }
                else
                {
                    RalteroLog.LogError(www.error);
                }
            }
            else
            {
                // A missing local file also leaves the build number at 0, and nothing is logged.
                if (System.IO.File.Exists(filePath))
                {
                    int.TryParse(System.IO.File.ReadAllText(filePath), out buildNumber);
                }
            }

            return buildNumber;
        }
    }
}
