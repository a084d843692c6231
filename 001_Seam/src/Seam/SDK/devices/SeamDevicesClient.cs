using System;
using System.Collections.Generic;
using UnityEngine;
using Seam.SDK.devices.Model;
using Seam.SDK.devices.Query;
using Seam.SDK.devices.Path;
using Seam.SDK.devices.Result;
using Seam.SDK.Utils.Json;
using Seam.SDK.Core;

namespace Seam.SDK.devices
{
    /// <summary>
    /// Client for the device service. Each call builds its route and query string, then starts a
    /// coroutine through SeamMonobehavior. The method returns before the request finishes, so the
    /// result arrives only through the callback.
    /// </summary>
    public class SeamDevicesClient : SeamDevices
    {
        /// <summary>
        /// Every call on this client uses this one SeamClient. Setting OperateAsMaster therefore
        /// changes the secret used by all later requests.
        /// </summary>
        private SeamClient seamClient;

        public SeamDevicesClient(SeamClient seamClient)
        {
            this.seamClient = seamClient;
        }

        /// <summary>
        /// Write-only; it forwards to the SeamClient. When true, SeamClient.Secret returns the
        /// master secret for every mode and throws if no master secret is set.
        /// </summary>
        public bool OperateAsMaster {
            set { seamClient.OperateAsMaster = value; }
        }

         /// <summary>
         /// Creates a new Seam.SDK.devices.SeamDevicesClientBuilder.
         /// </summary>
         ///<returns>
         /// The <code>Seam.SDK.devices.SeamDevicesClientBuilder</code> singleton
         /// instance.
         ///</returns>
        public static SeamDevicesClientBuilder Builder()
        {
            // Each call returns a new builder; nothing is cached between calls.
            return new SeamDevicesClientBuilder();
        }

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
public void register(DevicesV1DeviceModel devicesV1DeviceModel, Dictionary<string, string> queryParams, Action<RegisterResult> callback = null)
{
    // Signed in APP mode, so it needs no session token and can run before any user signs in.
    string route = "/devices/v1/register";
    string query = "";
    List<string> paramString = new List<string>();
    // queryParams must not be null; the shorter overload passes an empty dictionary. Key and value
    // are escaped separately, so {"a b": "c&d"} becomes "a%20b=c%26d".
    foreach (KeyValuePair<string, string> param in queryParams)
    {
        paramString.Add(String.Format("{0}={1}", Uri.EscapeDataString(param.Key), Uri.EscapeDataString(param.Value)));
    }
    // With no parameters the route is sent without a trailing "?".
    if (paramString.Count > 0)
    {
        // Pairs are joined in the dictionary's enumeration order, for example "?x=1&y=2".
        query = "?" + String.Join("&", paramString.ToArray());
    }

    // Nothing comes back to this method; success and failure are reported only through the
    // callback and the error log.
    SeamMonobehavior.RunCoroutine(
        SeamRequest.post(
            seamClient,
            route + query,
            JsonHelpers.Serialize(devicesV1DeviceModel).ToString(),
            "application/json",
            SeamClient.APP,
            (SeamResponse seamResponse) => {
                RegisterResult res = new RegisterResult();
                res.SeamResponse = seamResponse;
                // Only 200 counts as success. Every other code, including other 2xx codes, goes to
                // the default branch.
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // This model is filled only on 200 and stays null otherwise, so callers
                        // should check ResponseStatusCode before reading it.
                        res.DevicesV1DevicesResponseModel = JsonHelpers.AutoDeserialize<DevicesV1DevicesResponseModel>(seamResponse.Json);

                        if (callback != null)
                        {
                           callback(res);
                        }
                        break;
                    // On failure the callback still runs with the raw response attached, so the
                    // caller can read SeamError from the result.
                    default:
                        Debug.LogError("register response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);

                        if (callback != null)
                        {
                           callback(res);
                        }
                        break;
                }
            }
        )
    );
}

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
public void register(DevicesV1DeviceModel devicesV1DeviceModel, Action<RegisterResult> callback = null)
{
    // Same request with no query parameters.
    register(devicesV1DeviceModel, new Dictionary<string, string>(), callback);
}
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
public void link(LinkPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<LinkResult> callback = null)
{
    string route = "/devices/v1/link/{deviceId}";
    // A null deviceId is logged and the method returns at once: no request is sent and the
    // callback is never called. An empty string passes this check.
    if(pathParams.deviceId == null)
    {
        Debug.LogError("link response failed: " + "deviceId request path param is required");
        return;
    }
    // The id is inserted as given, without escaping, so it must already be a valid path segment.
    route = route.Replace("{deviceId}", pathParams.deviceId);
    string query = "";
    List<string> paramString = new List<string>();
    foreach (KeyValuePair<string, string> param in queryParams)
    {
        paramString.Add(String.Format("{0}={1}", Uri.EscapeDataString(param.Key), Uri.EscapeDataString(param.Value)));
    }
    if (paramString.Count > 0)
    {
        query = "?" + String.Join("&", paramString.ToArray());
    }

    // GET that carries the session token, signed in USER mode, which uses the user secret unless
    // OperateAsMaster is set.
    SeamMonobehavior.RunCoroutine(
        SeamRequest.get(
            seamClient,
            route + query,
            sessionToken,
            SeamClient.USER,
            (SeamResponse seamResponse) => {
                LinkResult res = new LinkResult();
                res.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // Link returns only the device id model, the same shape that register
                        // returns.
                        res.DevicesV1DevicesResponseModel = JsonHelpers.AutoDeserialize<DevicesV1DevicesResponseModel>(seamResponse.Json);

                        if (callback != null)
                        {
                           callback(res);
                        }
                        break;
                    default:
                        Debug.LogError("link response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);

                        if (callback != null)
                        {
                           callback(res);
                        }
                        break;
                }
            }
        )
    );
}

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
public void link(LinkPathObject pathParams, string sessionToken, Action<LinkResult> callback = null)
{
    // Same request with no query parameters.
    link(pathParams, sessionToken, new Dictionary<string, string>(), callback);
}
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
public void userDevices(DevicesV1UserDevicesRequestModel devicesV1UserDevicesRequestModel, Dictionary<string, string> queryParams, Action<UserDevicesResult> callback = null)
{
    // POST with a JSON body, signed in APP mode.
    string route = "/devices/v1/userDevices";
    string query = "";
    List<string> paramString = new List<string>();
    // Same query rules as register: escaped pairs, and no "?" when the dictionary is empty.
    foreach (KeyValuePair<string, string> param in queryParams)
    {
        paramString.Add(String.Format("{0}={1}", Uri.EscapeDataString(param.Key), Uri.EscapeDataString(param.Value)));
    }
    if (paramString.Count > 0)
    {
        query = "?" + String.Join("&", paramString.ToArray());
    }

    SeamMonobehavior.RunCoroutine(
        SeamRequest.post(
            seamClient,
            route + query,
            JsonHelpers.Serialize(devicesV1UserDevicesRequestModel).ToString(),
            "application/json",
            SeamClient.APP,
            (SeamResponse seamResponse) => {
                UserDevicesResult res = new UserDevicesResult();
                res.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // On 200 the body is a JSON array with one entry per user.
                        res.DevicesV1UserDevicesResponseModel = JsonHelpers.AutoDeserialize<DevicesV1UserDevicesResponseModel>(seamResponse.Json);

                        if (callback != null)
                        {
                           callback(res);
                        }
                        break;
                    default:
                        Debug.LogError("userDevices response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);

                        if (callback != null)
                        {
                           callback(res);
                        }
                        break;
                }
            }
        )
    );
}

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
public void userDevices(DevicesV1UserDevicesRequestModel devicesV1UserDevicesRequestModel, Action<UserDevicesResult> callback = null)
{
    // Same request with no query parameters.
    userDevices(devicesV1UserDevicesRequestModel, new Dictionary<string, string>(), callback);
}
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
public void lastUserDevice(LastUserDevicePathObject pathParams, Dictionary<string, string> queryParams, Action<LastUserDeviceResult> callback = null)
{
    string route = "/devices/v1/lastUserDevice/{userId}";
    // A null userId is logged and the method returns without sending a request or calling the
    // callback.
    if(pathParams.userId == null)
    {
        Debug.LogError("lastUserDevice response failed: " + "userId request path param is required");
        return;
    }
    // The userId is inserted without escaping.
    route = route.Replace("{userId}", pathParams.userId);
    string query = "";
    List<string> paramString = new List<string>();
    foreach (KeyValuePair<string, string> param in queryParams)
    {
        paramString.Add(String.Format("{0}={1}", Uri.EscapeDataString(param.Key), Uri.EscapeDataString(param.Value)));
    }
    if (paramString.Count > 0)
    {
        query = "?" + String.Join("&", paramString.ToArray());
    }

    // GET without a session token, signed in APP mode.
    SeamMonobehavior.RunCoroutine(
        SeamRequest.get(
            seamClient,
            route + query,
            SeamClient.APP,
            (SeamResponse seamResponse) => {
                LastUserDeviceResult res = new LastUserDeviceResult();
                res.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        res.DevicesV1DeviceModel = JsonHelpers.AutoDeserialize<DevicesV1DeviceModel>(seamResponse.Json);

                        if (callback != null)
                        {
                           callback(res);
                        }
                        break;
                    default:
                        Debug.LogError("lastUserDevice response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);

                        if (callback != null)
                        {
                           callback(res);
                        }
                        break;
                }
            }
        )
    );
}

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
public void lastUserDevice(LastUserDevicePathObject pathParams, Action<LastUserDeviceResult> callback = null)
{
    // Same request with no query parameters.
    lastUserDevice(pathParams, new Dictionary<string, string>(), callback);
}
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
public void deviceHandler(DeviceHandlerPathObject pathParams, Dictionary<string, string> queryParams, Action<DeviceHandlerResult> callback = null)
{
    string route = "/devices/v1/device/{deviceId}";
    // A null deviceId is logged and the method returns without sending a request or calling the
    // callback.
    if(pathParams.deviceId == null)
    {
        Debug.LogError("deviceHandler response failed: " + "deviceId request path param is required");
        return;
    }
    route = route.Replace("{deviceId}", pathParams.deviceId);
    string query = "";
    List<string> paramString = new List<string>();
    foreach (KeyValuePair<string, string> param in queryParams)
    {
        paramString.Add(String.Format("{0}={1}", Uri.EscapeDataString(param.Key), Uri.EscapeDataString(param.Value)));
    }
    if (paramString.Count > 0)
    {
        query = "?" + String.Join("&", paramString.ToArray());
    }

    // Signed in MASTER mode. SeamClient.Secret has no MASTER case, so unless OperateAsMaster is
    // set this request is signed with the app secret.
    SeamMonobehavior.RunCoroutine(
        SeamRequest.get(
            seamClient,
            route + query,
            SeamClient.MASTER,
            (SeamResponse seamResponse) => {
                DeviceHandlerResult res = new DeviceHandlerResult();
                res.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        res.DevicesV1DeviceModel = JsonHelpers.AutoDeserialize<DevicesV1DeviceModel>(seamResponse.Json);

                        if (callback != null)
                        {
                           callback(res);
                        }
                        break;
                    default:
                        Debug.LogError("deviceHandler response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);

                        if (callback != null)
                        {
                           callback(res);
                        }
                        break;
                }
            }
        )
    );
}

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
public void deviceHandler(DeviceHandlerPathObject pathParams, Action<DeviceHandlerResult> callback = null)
{
    // Same request with no query parameters.
    deviceHandler(pathParams, new Dictionary<string, string>(), callback);
}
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
public void deviceListHandler(DevicesV1DeviceListRequestModel devicesV1DeviceListRequestModel, Dictionary<string, string> queryParams, Action<DeviceListHandlerResult> callback = null)
{
    string route = "/devices/v1/devices";
    string query = "";
    List<string> paramString = new List<string>();
    foreach (KeyValuePair<string, string> param in queryParams)
    {
        paramString.Add(String.Format("{0}={1}", Uri.EscapeDataString(param.Key), Uri.EscapeDataString(param.Value)));
    }
    if (paramString.Count > 0)
    {
        query = "?" + String.Join("&", paramString.ToArray());
    }

    // The body is a bare JSON array of device ids. The request is signed in MASTER mode, which
    // falls back to the app secret unless OperateAsMaster is set.
    SeamMonobehavior.RunCoroutine(
        SeamRequest.post(
            seamClient,
            route + query,
            JsonHelpers.Serialize(devicesV1DeviceListRequestModel).ToString(),
            "application/json",
            SeamClient.MASTER,
            (SeamResponse seamResponse) => {
                DeviceListHandlerResult res = new DeviceListHandlerResult();
                res.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // On 200 the body is a JSON array of full device models.
                        res.DevicesV1DeviceListResponseModel = JsonHelpers.AutoDeserialize<DevicesV1DeviceListResponseModel>(seamResponse.Json);

                        if (callback != null)
                        {
                           callback(res);
                        }
                        break;
                    default:
                        Debug.LogError("deviceListHandler response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);

                        if (callback != null)
                        {
                           callback(res);
                        }
                        break;
                }
            }
        )
    );
}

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
public void deviceListHandler(DevicesV1DeviceListRequestModel devicesV1DeviceListRequestModel, Action<DeviceListHandlerResult> callback = null)
{
    // Same request with no query parameters.
    deviceListHandler(devicesV1DeviceListRequestModel, new Dictionary<string, string>(), callback);
}
    }
}
