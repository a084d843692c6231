/*
 * Sends analytics events and debug test calls to the backend through one wrapped SeamClient. Each
 * method that takes a query dictionary escapes its pairs, joins them onto a fixed path, and starts
 * a SeamRequest coroutine on SeamMonobehavior. The method returns at once, and the optional
 * callback later gets a result object whose SeamResponse is set, whatever the response code. Each
 * overload without a dictionary passes an empty one, so no query string is added. Only
 * postAnalyticEventHandler sends a body, and deleteDeviceMapping also fills a path placeholder and
 * goes through SeamRequest.delete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Seam.SDK.Core;
using Seam.SDK.Exceptions;
using Seam.SDK.Utils.Json;
using Seam.SDK.analytics;
using Seam.SDK.analytics.Path;
using Seam.SDK.analytics.Model;
using Seam.SDK.analytics.Result;

namespace Seam.SDK.analytics
{
    /// <summary>
    /// Wraps one SeamClient; Builder() returns a builder that initializes such a client before
    /// wrapping it.
    /// </summary>
    public class SeamAnalyticsClient:SeamAnalytics
    {
        /// <summary>
        /// Client handed to every SeamRequest call and the target of OperateAsMaster; the
        /// constructor stores it without checks, so setting OperateAsMaster on a null client throws
        /// NullReferenceException.
        /// </summary>
        SeamClient seamClient;
        public SeamAnalyticsClient(SeamClient seamClient)
        {
            this.seamClient = seamClient;
        }

        /// <summary>
        /// Write-only; the flag is kept on the SeamClient, not here, so any other object holding
        /// the same client sees the new value too.
        /// </summary>
        public bool OperateAsMaster {
            set {
                seamClient.OperateAsMaster = value;
            }
        }

        /// <summary>
        /// Static entry point; each call returns a fresh builder with no shared state.
        /// </summary>
        public static SeamAnalyticsClientBuilder Builder()
        {
            return new SeamAnalyticsClientBuilder();
        }

        /// <summary>
        /// Method: postAnalyticEventHandler
        /// </summary>
        public void postAnalyticEventHandler( AnalyticEventRequestModelV1 analyticEventRequestModelV1, Dictionary<string, string> queryParams, Action<PostAnalyticEventHandlerResult> callback=null)
        {
            string path = "/analytics/v1/event/postEvent";
            //QueryParams
            string qString = "";
            // Each pair becomes key=value with both sides passed through Uri.EscapeDataString, in
            // dictionary enumeration order; for example {"a":"x y"} gives "a=x%20y". A null
            // dictionary throws in the foreach, and a null key or value makes EscapeDataString
            // throw.
            var qParams = new List<string>();
            foreach (var queryParam in queryParams) {
                qParams.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
            }
            // Only a non-empty list adds the ? prefix: {"a":"1","b":"2"} yields "?a=1&b=2", while
            // an empty dictionary leaves the path bare.
            if (qParams.Count > 0) {
                qString = "?" + String.Join("&", qParams.ToArray());
            }

            // The model is serialized now, but the request runs as a coroutine, so this method
            // returns before any response arrives; the body goes out as application/json.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.post(this.seamClient,  path + qString, JsonHelpers.Serialize(analyticEventRequestModelV1).ToString(), "application/json", 1, (seamResponse) => {
                    var reply = new PostAnalyticEventHandlerResult();
                    reply.SeamResponse = seamResponse;
                    // The switch has only a default branch, so every response code, success or
                    // error, reaches the callback the same way; callers read the outcome from
                    // SeamResponse.
                    switch (seamResponse.ResponseCode) {
                            default: {
                                if(callback != null){
                                    callback(reply);
                                }
                                break;
                            }
                        }
                        return;
                })
            );
        }

        /// <summary>
        /// Method: postAnalyticEventHandler
        /// </summary>
        public void postAnalyticEventHandler( AnalyticEventRequestModelV1 analyticEventRequestModelV1, Action<PostAnalyticEventHandlerResult> callback=null)
        {
            // Convenience overload; the empty dictionary means no query string is added.
            this.postAnalyticEventHandler(analyticEventRequestModelV1, new Dictionary<string, string>(), callback);
        }

        /// <summary>
        /// Method: debugLogTestEvent
        /// </summary>
        public void debugLogTestEvent( Dictionary<string, string> queryParams, Action<DebugLogTestEventResult> callback=null)
        {
            // Query handling here matches postAnalyticEventHandler exactly.
            string path = "/analytics/v1/debug/logTestEvent";
            //QueryParams
            string qString = "";
            var qParams = new List<string>();
            foreach (var queryParam in queryParams) {
                qParams.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
            }
            if (qParams.Count > 0) {
                qString = "?" + String.Join("&", qParams.ToArray());
            }

            SeamMonobehavior.RunCoroutine(
                SeamRequest.post(this.seamClient,  path + qString, null, "",1, (seamResponse) => {
                    var reply = new DebugLogTestEventResult();
                    reply.SeamResponse = seamResponse;
                    switch (seamResponse.ResponseCode) {
                            default: {
                                if(callback != null){
                                    callback(reply);
                                }
                                break;
                            }
                        }
                        return;
                })
            );
        }

        /// <summary>
        /// Method: debugLogTestEvent
        /// </summary>
        public void debugLogTestEvent( Action<DebugLogTestEventResult> callback=null)
        {
            this.debugLogTestEvent(new Dictionary<string, string>(), callback);
        }

        /// <summary>
        /// Method: debugPostDecoratedTestEvent
        /// </summary>
        public void debugPostDecoratedTestEvent(string sessionToken, Dictionary<string, string> queryParams, Action<DebugPostDecoratedTestEventResult> callback=null)
        {
            // Same query building as above; the difference lies in the request call below.
            string path = "/analytics/v1/debug/postDecoratedTestEvent";
            //QueryParams
            string qString = "";
            var qParams = new List<string>();
            foreach (var queryParam in queryParams) {
                qParams.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
            }
            if (qParams.Count > 0) {
                qString = "?" + String.Join("&", qParams.ToArray());
            }

            // The sessionToken goes to the SeamRequest.post overload that takes it, placed between
            // the content type and the numeric argument; the body is null.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.post(this.seamClient,  path + qString, null, "", sessionToken ,2, (seamResponse) => {
                    var reply = new DebugPostDecoratedTestEventResult();
                    reply.SeamResponse = seamResponse;
                    switch (seamResponse.ResponseCode) {
                            default: {
                                if(callback != null){
                                    callback(reply);
                                }
                                break;
                            }
                        }
                        return;
                })
            );
        }

        /// <summary>
        /// Method: debugPostDecoratedTestEvent
        /// </summary>
        public void debugPostDecoratedTestEvent(string sessionToken, Action<DebugPostDecoratedTestEventResult> callback=null)
        {
            // Convenience overload that passes an empty query dictionary along with the token.
            this.debugPostDecoratedTestEvent(sessionToken, new Dictionary<string, string>(), callback);
        }

        /// <summary>
        /// Method: debugPostRawTestEvent
        /// </summary>
        public void debugPostRawTestEvent(string sessionToken, Dictionary<string, string> queryParams, Action<DebugPostRawTestEventResult> callback=null)
        {
            string path = "/analytics/v1/debug/postRawTestEvent";
            //QueryParams
            string qString = "";
            var qParams = new List<string>();
            foreach (var queryParam in queryParams) {
                qParams.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
            }
            if (qParams.Count > 0) {
                qString = "?" + String.Join("&", qParams.ToArray());
            }

            // Apart from its path and result type, this call is identical to
            // debugPostDecoratedTestEvent.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.post(this.seamClient,  path + qString, null, "", sessionToken ,2, (seamResponse) => {
                    var reply = new DebugPostRawTestEventResult();
                    reply.SeamResponse = seamResponse;
                    switch (seamResponse.ResponseCode) {
                            default: {
                                if(callback != null){
                                    callback(reply);
                                }
                                break;
                            }
                        }
                        return;
                })
            );
        }

        /// <summary>
        /// Method: debugPostRawTestEvent
        /// </summary>
        public void debugPostRawTestEvent(string sessionToken, Action<DebugPostRawTestEventResult> callback=null)
        {
            // Convenience overload that passes an empty query dictionary along with the token.
            this.debugPostRawTestEvent(sessionToken, new Dictionary<string, string>(), callback);
        }

        /// <summary>
        /// Method: debugPostPoisonRawStreamTestEvent
        /// </summary>
        public void debugPostPoisonRawStreamTestEvent(string sessionToken, Dictionary<string, string> queryParams, Action<DebugPostPoisonRawStreamTestEventResult> callback=null)
        {
            string path = "/analytics/v1/debug/postPoisonRawStreamTestEvent";
            //QueryParams
            string qString = "";
            var qParams = new List<string>();
            foreach (var queryParam in queryParams) {
                qParams.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
            }
            if (qParams.Count > 0) {
                qString = "?" + String.Join("&", qParams.ToArray());
            }

            // Apart from its path and result type, this call is identical to
            // debugPostDecoratedTestEvent.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.post(this.seamClient,  path + qString, null, "", sessionToken ,2, (seamResponse) => {
                    var reply = new DebugPostPoisonRawStreamTestEventResult();
                    reply.SeamResponse = seamResponse;
                    switch (seamResponse.ResponseCode) {
                            default: {
                                if(callback != null){
                                    callback(reply);
                                }
                                break;
                            }
                        }
                        return;
                })
            );
        }

        /// <summary>
        /// Method: debugPostPoisonRawStreamTestEvent
        /// </summary>
        public void debugPostPoisonRawStreamTestEvent(string sessionToken, Action<DebugPostPoisonRawStreamTestEventResult> callback=null)
        {
            // Convenience overload that passes an empty query dictionary along with the token.
            this.debugPostPoisonRawStreamTestEvent(sessionToken, new Dictionary<string, string>(), callback);
        }

        /// <summary>
        /// Method: deleteDeviceMapping
        /// </summary>
        public void deleteDeviceMapping( DeleteDeviceMappingPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteDeviceMappingResult> callback=null)
        {
            // The {deviceId} placeholder is replaced by text substitution below.
            string path = "/analytics/v1/debug/deviceMapping/{deviceId}";
            // A null pathParams throws here. A null deviceId logs an error and returns without
            // sending a request or calling the callback.
            if(pathParams.deviceId == null){
                Debug.LogError("deleteDeviceMapping response failed: " + "deviceId request path param is required");
                return;
            }

            // string.Replace swaps in the deviceId text as given; for example "abc" gives
            // "/analytics/v1/debug/deviceMapping/abc".
            path = path.Replace("{deviceId}", pathParams.deviceId);
            //QueryParams
            string qString = "";
            var qParams = new List<string>();
            foreach (var queryParam in queryParams) {
                qParams.Add(string.Format("{0}={1}", Uri.EscapeDataString(queryParam.Key), Uri.EscapeDataString(queryParam.Value)));
            }
            if (qParams.Count > 0) {
                qString = "?" + String.Join("&", qParams.ToArray());
            }
            
            // Sent through SeamRequest.delete with no body; the reply goes through the same
            // default-only switch as the posts.
            SeamMonobehavior.RunCoroutine(
                SeamRequest.delete(this.seamClient,  path + qString, 3, (seamResponse) => {
                    DeleteDeviceMappingResult reply = new DeleteDeviceMappingResult();
                    reply.SeamResponse = seamResponse;
                    switch (seamResponse.ResponseCode) {
                            default: {
                                if(callback != null){
                                    callback(reply);
                                }
                                break;
                            }
                        }
                        return;
                })
            );
        }

        /// <summary>
        /// Method: deleteDeviceMapping
        /// </summary>
        public void deleteDeviceMapping( DeleteDeviceMappingPathObject pathParams, Action<DeleteDeviceMappingResult> callback=null)
        {
            // Convenience overload with an empty query dictionary; pathParams still has to carry a
            // non-null deviceId.
            this.deleteDeviceMapping(pathParams, new Dictionary<string, string>(), callback);
        }
    }
}
