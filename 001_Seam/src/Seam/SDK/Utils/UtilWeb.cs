/*
 * Sends one-off GET or POST requests to a given URL, building a fresh SeamClient with a timeout of
 * 5000 for each call and running the request as a coroutine through SeamMonobehavior. The response
 * is wrapped in a SeamBaseResult and passed to the optional callback.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.Utils
{
    public class UtilWeb
    {
        /// <summary>
        /// Shorthand that posts with debug off.
        /// </summary>
        public static void post(string endpoint, Dictionary<string, object> data, Action<SeamBaseResult> callback = null)
        {
            post(endpoint, data, false, callback);
        }

        public static void post(string endpoint, Dictionary<string, object> data, bool isDebug = false, Action<SeamBaseResult> callback = null)
        {
            var options = new SeamOptions()
           .Debug(isDebug)
           .Timeout(5000);
			// The endpoint is supplied as the client's base URI, and the request below is given an
			// empty path.
			var client = new SeamClient().initializeWithOptions("","",new Uri(endpoint),"appId", "secret", "user", "master", options);

            // The dictionary is serialized with JsonHelpers and sent with content type
            // application/json.
            var jsonString = JsonHelpers.Serialize(data).ToString();
            SeamMonobehavior.RunCoroutine(
                SeamRequest.post(client, "", jsonString, "application/json", 1, (seamResponse) => 
                {
                    var result = new SeamBaseResult();
                    result.SeamResponse = seamResponse;

                    // Without a callback the response is discarded.
                    if (callback != null)
                        callback(result);
                })
            );
        }

        public static void get(string endpoint, Action<SeamBaseResult> callback = null)
        {
            get(endpoint, false, callback);
        }

        public static void get(string endpoint, bool isDebug = false, Action<SeamBaseResult> callback = null)
        {
            var options = new SeamOptions()
                .Debug(isDebug)
                .Timeout(5000);
            var client = new SeamClient().initializeWithOptions("","",new Uri(endpoint), 
                "appId", "secret", "user", "master", options);

            SeamMonobehavior.RunCoroutine(
                SeamRequest.get(client, "", 1, (seamResponse) =>
                {
                    var result = new SeamBaseResult();
                    result.SeamResponse = seamResponse;

                    if (callback != null)
                        callback(result);
                })
            );        }
    }
}
