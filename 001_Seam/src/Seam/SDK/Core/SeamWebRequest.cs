/*
 * Sends one signed API call as a Unity coroutine and repeats it while the status code is in the
 * configured retryable list. SendWebRequest builds the full URL from the client's endpoint and
 * stage and fetches the secret once. On each attempt it creates a fresh UnityWebRequest and passes
 * it to _internalSendWebRequest, which sets the headers, signs the request and sends it. The
 * request field always holds the latest attempt, so the public properties report that attempt's
 * result. Optional debug logging tags each attempt with a new Guid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Seam.SDK.Core.Security;
using UnityEngine;
using UnityEngine.Networking;
using Debug = UnityEngine.Debug;

namespace Seam.SDK.Core {
    public class SeamWebRequest {
        public const string DATE_FORMAT = "dd/MM/yyyy-HH.mm.ss";
        public const string CONTENT_TYPE = "application/json";

        /// <summary>
        /// Replaced on every attempt and null until the coroutine first runs, so the properties
        /// below throw NullReferenceException if read before then.
        /// </summary>
        private UnityWebRequest request;
        private SeamClient seamClient;

        public long responseCode => request.responseCode;
        public Uri uri => request.uri;
        public string method => request.method;
        public DownloadHandler downloadHandler => request.downloadHandler;

        public SeamWebRequest(SeamClient seamClient) {
            this.seamClient = seamClient;
        }

        public IEnumerator SendWebRequest(string url, string content, string contentType, string sessionToken, int mode, string method) {
            // This is one first try plus the configured retries: with max retries 2 it starts at
            // 3, and the loop sends at most 3 times.
            int remainingTries = seamClient.SeamOptions.GetMaxRetries() + 1;
            // OfType<long> keeps only entries whose runtime type is long, so boxed ints in the
            // list would never match a response code.
            var codes = seamClient.SeamOptions.GetRetryablesHttpCodes().OfType<long>().ToList();

            //? use this to get api response timing
            Stopwatch timer = new Stopwatch();
            Guid g = Guid.NewGuid();
            // The query string stays in the sent URL, but only the part of url before '?' is
            // signed.
            string path = seamClient.EndPoint + seamClient.Stage + url;

            if (seamClient.IsDebugLoggabled()) {
                string requestPreLogMsg = $"[{g}][Api Call][{method}] - {Uri.UnescapeDataString(path)}";
                if (!string.IsNullOrEmpty(content)) {
                    requestPreLogMsg += $" {content}";
                }
                // When a session token exists, only a marker is appended; the token itself is not
                // written to the log.
                if (sessionToken != null) {
                    requestPreLogMsg = $"{requestPreLogMsg} <<***>>";
                }

                Debug.Log(requestPreLogMsg);
            }

            // Because this is an iterator, the exception is raised when the coroutine is first
            // advanced, not when SendWebRequest is called, and nothing is sent.
            string secret = seamClient.Secret(mode, !string.IsNullOrEmpty(sessionToken));
            if (string.IsNullOrEmpty(secret)) {
                throw new NotSupportedException("Unable to perform request, no secret provided!");
            }

            // The loop repeats while attempts remain and the last status code is retryable; any
            // other code, success included, ends it after that pass.
            do {
                remainingTries--;

                request = new UnityWebRequest(path, method);

                // This is true on every pass after the first. With max retries 2, remainingTries
                // is 2 on the first pass, so there is no wait. It is then 1 and 0, and those
                // passes wait the retry interval and log as Retry 1 and Retry 2.
                if (remainingTries < seamClient.SeamOptions.GetMaxRetries()) {
                    yield return new WaitForSeconds(seamClient.SeamOptions.GetRetryInterval());

                    g = Guid.NewGuid();
                    if (seamClient.IsDebugLoggabled()) {
                        string retryRequestPreLogMsg = $"[{g}][Api Call][{method}][Retry {seamClient.SeamOptions.GetMaxRetries() - remainingTries}] - {Uri.UnescapeDataString(request.url)}";
                        if (sessionToken != null) {
                            retryRequestPreLogMsg = $"{retryRequestPreLogMsg} <<***>>";
                        }

                        Debug.Log(retryRequestPreLogMsg);
                    }
                }

                // The stopwatch is never reset, so from the second attempt on, the logged time is
                // the total over all attempts so far.
                timer.Start();
                // Yielding the nested coroutine waits until that attempt's response arrives or the
                // request fails.
                yield return _internalSendWebRequest(url, content, contentType, sessionToken, secret, method);
                timer.Stop();

                if (seamClient.IsDebugLoggabled()) {
                    // Reading downloadHandler.data relies on the buffer handler installed in
                    // _internalSendWebRequest.
                    string responsePostLogMsg = $"[{g}][Api Response][{timer.ElapsedMilliseconds}][{method}] - {Uri.UnescapeDataString(request.url)} - {request.responseCode}" +
                                      (request.downloadHandler.data.Length > 0 ? " " + request.downloadHandler.text : "");
                    if (sessionToken != null) {
                        responsePostLogMsg = $"{responsePostLogMsg} <<***>>";
                    }

                    Debug.Log(responsePostLogMsg);
                }
            } while (remainingTries > 0 && codes.Contains(request.responseCode));
        }

        /// <summary>
        /// Configures the request the caller just created and then sends it; headers and handlers
        /// must be set before request.SendWebRequest starts.
        /// </summary>
        private IEnumerator _internalSendWebRequest(string url, string content, string contentType, string sessionToken, string secret, string method) {
            var requestUrlSplit = url.Split('?');

            request.SetRequestHeader("Content-Type", !string.IsNullOrEmpty(contentType) ? contentType : CONTENT_TYPE);
            // The same date string goes into both the signature and the Authorization header, so
            // the two always carry the same value.
            var currentDate = GetCurrentDate();

            string signature = "";
            // With a body, the signature covers the body hash and content type, and the body is
            // uploaded as UTF-8. Without one, no upload handler is set and only the method, path
            // and date are signed.
            if (!string.IsNullOrEmpty(content)) {
                signature = SecurityUtil.Sign(seamClient.AppId, secret, Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(content)),
                    !string.IsNullOrEmpty(contentType) ? contentType : CONTENT_TYPE, method, requestUrlSplit[0], currentDate);
                request.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(content));
            } else {
                signature = SecurityUtil.Sign(seamClient.AppId, secret, method, requestUrlSplit[0], currentDate);
            }
            request.SetRequestHeader("Authorization", SecurityUtil.BuildAuthHeader("RALTERO1", "HMAC-SHA256", seamClient.AppId, sessionToken, currentDate, signature));
            // A buffer handler makes downloadHandler.data and text readable once the response
            // arrives.
            request.downloadHandler = new DownloadHandlerBuffer();

            yield return request.SendWebRequest();
        }

        /// <summary>
        /// Uses local time, not UTC, formatted with DATE_FORMAT.
        /// </summary>
        private string GetCurrentDate() {
            return DateTime.Now.ToString(DATE_FORMAT);
        }
    }
}
