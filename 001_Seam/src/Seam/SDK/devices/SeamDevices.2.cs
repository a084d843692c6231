using System;
using System.Collections.Generic;
using Seam.SDK.devices;
using Seam.SDK.devices.Model;
using Seam.SDK.devices.Path;
using Seam.SDK.devices.Result;

namespace Seam.SDK.devices
{
    /// <summary>
    /// Contract for device registration and lookup. Results arrive only through the optional
    /// callback.
    /// </summary>
    public interface SeamDevices
    {
        // operations
        // register
        void register(DevicesV1DeviceModel devicesV1DeviceModel, Dictionary<string, string> queryParams, Action<RegisterResult> callback = null);

        /// <summary>
        /// Registration takes no session token. Linking a device to a user, below, does.
        /// </summary>
        void register(DevicesV1DeviceModel devicesV1DeviceModel, Action<RegisterResult> callback = null);

        // link
        void link(LinkPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<LinkResult> callback = null);

        /// <summary>
        /// Of the device operations, only linking takes a session token.
        /// </summary>
        void link(LinkPathObject pathParams, string sessionToken, Action<LinkResult> callback = null);

        // userDevices
        void userDevices(DevicesV1UserDevicesRequestModel devicesV1UserDevicesRequestModel, Dictionary<string, string> queryParams, Action<UserDevicesResult> callback = null);

        void userDevices(DevicesV1UserDevicesRequestModel devicesV1UserDevicesRequestModel, Action<UserDevicesResult> callback = null);

        // lastUserDevice
        void lastUserDevice(LastUserDevicePathObject pathParams, Dictionary<string, string> queryParams, Action<LastUserDeviceResult> callback = null);

        void lastUserDevice(LastUserDevicePathObject pathParams, Action<LastUserDeviceResult> callback = null);

        // deviceHandler
        void deviceHandler(DeviceHandlerPathObject pathParams, Dictionary<string, string> queryParams, Action<DeviceHandlerResult> callback = null);

        void deviceHandler(DeviceHandlerPathObject pathParams, Action<DeviceHandlerResult> callback = null);

        // deviceListHandler
        void deviceListHandler(DevicesV1DeviceListRequestModel devicesV1DeviceListRequestModel, Dictionary<string, string> queryParams, Action<DeviceListHandlerResult> callback = null);

        void deviceListHandler(DevicesV1DeviceListRequestModel devicesV1DeviceListRequestModel, Action<DeviceListHandlerResult> callback = null);
    }
}
