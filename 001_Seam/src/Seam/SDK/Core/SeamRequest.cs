/*
 * Builds coroutine iterators that each perform one HTTP call with a client's settings and report
 * the result through an optional callback. Nothing is sent until the returned iterator is stepped
 * by a coroutine runner, as SeamDevicesClient does through SeamMonobehavior.RunCoroutine. Each
 * method creates a SeamWebRequest for the client, yields its send operation, then wraps the status
 * code and body text in a SeamResponse. GET and DELETE send no body and no content type.
 */
using System;
using System.Collections;

namespace Seam.SDK.Core
{

    public class SeamRequest
    {
	public SeamRequest() {}

        /// <summary>
        /// This overload is not an iterator itself: it returns the session-token overload's
        /// iterator with a null token, so the work still starts only when that iterator is stepped.
        /// </summary>
        public static IEnumerator get(SeamClient seamClient, String url, int mode, Action<SeamResponse> callback = null)
        {
               return get(seamClient, url, null, mode, callback);
        }

        public static IEnumerator get(SeamClient seamClient, String url, String sessionToken, int mode, Action<SeamResponse> callback = null)
        {
            SeamWebRequest webRequest = new SeamWebRequest(seamClient);

            // Execution pauses here until the yielded send operation finishes, so the code after
            // it reads a completed response.
            yield return webRequest.SendWebRequest(url, null, null, sessionToken, mode, "GET");

            // Without a callback, the response is dropped once the request ends.
            if (callback != null)
            {
                // An empty body becomes an empty string; for example, a 204 reply with no body
                // gives code 204 and Json "".
                callback(new SeamResponse(webRequest.responseCode, webRequest.downloadHandler.data.Length > 0 ? webRequest.downloadHandler.text : ""));
            }
        }

        public static IEnumerator post(SeamClient seamClient, String url, String content, String contentType, int mode, Action<SeamResponse> callback = null)
        {
               return post(seamClient, url, content, contentType, null, mode, callback);
        }

        public static IEnumerator post(SeamClient seamClient, String url, String content, String contentType, String sessionToken, int mode, Action<SeamResponse> callback = null)
        {
            SeamWebRequest webRequest = new SeamWebRequest(seamClient);

            yield return webRequest.SendWebRequest(url, content, contentType, sessionToken, mode, "POST");

            if (callback != null)
            {
                callback(new SeamResponse(webRequest.responseCode, webRequest.downloadHandler.data.Length > 0 ? webRequest.downloadHandler.text : ""));
            }
        }

        public static IEnumerator put(SeamClient seamClient, String url, String content, String contentType, int mode, Action<SeamResponse> callback = null)
        {
               return put(seamClient, url, content, contentType, null, mode, callback);
        }

        public static IEnumerator put(SeamClient seamClient, String url, String content, String contentType, String sessionToken, int mode, Action<SeamResponse> callback = null)
        {
            SeamWebRequest webRequest = new SeamWebRequest(seamClient);

            yield return webRequest.SendWebRequest(url, content, contentType, sessionToken, mode, "PUT");

            if (callback != null)
            {
                callback(new SeamResponse(webRequest.responseCode, webRequest.downloadHandler.data.Length > 0 ? webRequest.downloadHandler.text : ""));
            }
        }

        public static IEnumerator delete(SeamClient seamClient, String url, int mode, Action<SeamResponse> callback = null)
        {
               return delete(seamClient, url, null, mode, callback);
        }

        public static IEnumerator delete(SeamClient seamClient, String url, String sessionToken, int mode, Action<SeamResponse> callback = null)
        {
            SeamWebRequest webRequest = new SeamWebRequest(seamClient);

            yield return webRequest.SendWebRequest(url, null, null, sessionToken, mode, "DELETE");

            if (callback != null)
            {
                callback(new SeamResponse(webRequest.responseCode, webRequest.downloadHandler.data.Length > 0 ? webRequest.downloadHandler.text : ""));
            }
        }
    }
}
