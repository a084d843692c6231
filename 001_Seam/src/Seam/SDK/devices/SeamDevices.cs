using System;
using System.Collections.Generic;
using UnityEngine;
using Seam.SDK.devices.Model;
using Seam.SDK.devices.Query;
using Seam.SDK.devices.Path;
using Seam.SDK.devices.Result;

namespace Seam.SDK.devices
{
    /// <summary>
    /// Every operation has two overloads: one takes query parameters, and the other sends an empty
    /// set. Results are delivered only to the optional callback, and a null callback means the
    /// response is only logged on failure. Methods with a required path value return silently when
    /// that value is null. Each operation is signed in a fixed mode: register and the user lookups
    /// use APP, link uses USER with a session token, and the device lookups use MASTER. The
    /// client's OperateAsMaster flag overrides all of these.
    /// </summary>
    public partial interface SeamDevices
    {
/// <summary>
/// Register Device
/// The devices.register() method should be called once after app install to
    /// register the device with the platform.
/// </summary>
///<param name="request">
/// DevicesV1DeviceModel
///</param>
///<param name="queryParams">
///</param>
///<param name="callback">
///callback function.
///</param>
        void register(DevicesV1DeviceModel devicesV1DeviceModel, Dictionary<string, string> queryParams, Action<RegisterResult> callback = null);

/// <summary>
/// Register Device
/// The devices.register() method should be called once after app install to
    /// register the device with the platform.
/// </summary>
///<param name="request">
/// DevicesV1DeviceModel
///</param>
///<param name="callback">
///callback function.
///</param>
        void register(DevicesV1DeviceModel devicesV1DeviceModel, Action<RegisterResult> callback = null);

/// <summary>
/// Link a device
/// The links.get() method is used internally by the SDK to establish a link between a device and a user.
/// </summary>
///<param name="pathParams">
///</param>
///<param name="sessionToken">
///</param>
///<param name="queryParams">
///</param>
///<param name="callback">
///callback function.
///</param>
        void link(LinkPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<LinkResult> callback = null);

/// <summary>
/// Link a device
/// The links.get() method is used internally by the SDK to establish a link between a device and a user.
/// </summary>
///<param name="pathParams">
///</param>
///<param name="sessionToken">
///</param>
///<param name="callback">
///callback function.
///</param>
        void link(LinkPathObject pathParams, string sessionToken, Action<LinkResult> callback = null);

/// <summary>
/// Look up User Devices
/// The relics.lookupUserDevices() method is only callable by your Server SDK
    /// when you are using Relics in server-authoritative mode.
/// </summary>
///<param name="request">
/// DevicesV1UserDevicesRequestModel
///</param>
///<param name="queryParams">
///</param>
///<param name="callback">
///callback function.
///</param>
        void userDevices(DevicesV1UserDevicesRequestModel devicesV1UserDevicesRequestModel, Dictionary<string, string> queryParams, Action<UserDevicesResult> callback = null);

/// <summary>
/// Look up User Devices
/// The relics.lookupUserDevices() method is only callable by your Server SDK
    /// when you are using Relics in server-authoritative mode.
/// </summary>
///<param name="request">
/// DevicesV1UserDevicesRequestModel
///</param>
///<param name="callback">
///callback function.
///</param>
        void userDevices(DevicesV1UserDevicesRequestModel devicesV1UserDevicesRequestModel, Action<UserDevicesResult> callback = null);

/// <summary>
/// Look up User Device
/// The relics.lookupUserDevice() method is only callable by your Server SDK
    /// when you are using Relics in server-authoritative mode.
/// </summary>
///<param name="pathParams">
///</param>
///<param name="queryParams">
///</param>
///<param name="callback">
///callback function.
///</param>
        void lastUserDevice(LastUserDevicePathObject pathParams, Dictionary<string, string> queryParams, Action<LastUserDeviceResult> callback = null);

/// <summary>
/// Look up User Device
/// The relics.lookupUserDevice() method is only callable by your Server SDK
    /// when you are using Relics in server-authoritative mode.
/// </summary>
///<param name="pathParams">
///</param>
///<param name="callback">
///callback function.
///</param>
        void lastUserDevice(LastUserDevicePathObject pathParams, Action<LastUserDeviceResult> callback = null);

/// <summary>
/// Look up device
/// There are situations where a player may not be associated with a user. This may happen because
/// they never actually loaded your app, were just sent a notification or a server attempted
/// to deliver a message to the device. In cases like this it may not be possible to obtain an
/// associated user ID so instead we can be used to look up the device or list of devices instead.
/// </summary>
///<param name="pathParams">
///</param>
///<param name="queryParams">
///</param>
///<param name="callback">
///callback function.
///</param>
        void deviceHandler(DeviceHandlerPathObject pathParams, Dictionary<string, string> queryParams, Action<DeviceHandlerResult> callback = null);

/// <summary>
/// Look up device
/// There are situations where a player may not be associated with a user. This may happen because
/// they never actually loaded your app, were just sent a notification or a server attempted
/// to deliver a message to the device. In cases like this it may not be possible to obtain an
/// associated user ID so instead we can be used to look up the device or list of devices instead.
/// </summary>
///<param name="pathParams">
///</param>
///<param name="callback">
///callback function.
///</param>
        void deviceHandler(DeviceHandlerPathObject pathParams, Action<DeviceHandlerResult> callback = null);

/// <summary>
/// Look up Devices
/// There are situations where a player may not be associated with a user. This may happen because
/// they never actually loaded your app, were just sent a notification or a server attempted
/// to deliver a message to the device. In cases like this it may not be possible to obtain an
/// associated user ID so instead we can be used to look up the device or list of devices instead.
/// </summary>
///<param name="request">
/// DevicesV1DeviceListRequestModel
///</param>
///<param name="queryParams">
///</param>
///<param name="callback">
///callback function.
///</param>
        void deviceListHandler(DevicesV1DeviceListRequestModel devicesV1DeviceListRequestModel, Dictionary<string, string> queryParams, Action<DeviceListHandlerResult> callback = null);

/// <summary>
/// Look up Devices
/// There are situations where a player may not be associated with a user. This may happen because
/// they never actually loaded your app, were just sent a notification or a server attempted
/// to deliver a message to the device. In cases like this it may not be possible to obtain an
/// associated user ID so instead we can be used to look up the device or list of devices instead.
/// </summary>
///<param name="request">
/// DevicesV1DeviceListRequestModel
///</param>
///<param name="callback">
///callback function.
///</param>
        void deviceListHandler(DevicesV1DeviceListRequestModel devicesV1DeviceListRequestModel, Action<DeviceListHandlerResult> callback = null);
    }
}
