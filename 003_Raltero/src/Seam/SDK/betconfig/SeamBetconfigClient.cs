/*
 * Client for the betconfig service, where three calls read or update a user's bet settings over
 * HTTP through one SeamClient, each run as a coroutine on SeamMonobehavior. Each call builds its
 * path, appends an escaped query string and starts the request. In the response handler it wraps
 * the SeamResponse in a result object and passes that to the optional callback on success and
 * failure alike. SeamBetconfigClientBuilder creates the SeamClient, filling in built-in region,
 * stage, endpoint and credentials unless the caller supplies them.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;
using Seam.SDK.betconfig.Path;
using Seam.SDK.betconfig.Model;
using Seam.SDK.betconfig.Result;

namespace Seam.SDK.betconfig {
    public class SeamBetconfigClient : SeamBetconfig {
        /// <summary>
        /// Shared by all calls. OperateAsMaster writes straight through to it, so the flag applies
        /// to every later request from this client.
        /// </summary>
        private SeamClient seamClient;

        public SeamBetconfigClient (SeamClient seamClient) {
            this.seamClient = seamClient;
        }

        public bool OperateAsMaster {
            set {
                this.seamClient.OperateAsMaster = value;
            }
        }

        /// <summary>
        /// Entry point for creating a client; the builder holds the default connection settings.
        /// </summary>
        public static SeamBetconfigClientBuilder Builder () {
            return new SeamBetconfigClientBuilder();
        }

        // GET request for path: /betconfig/userbalance/{balance}
        public void getUserBetHistory (GetUserBetHistoryPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetUserBetHistoryResult> callback = null) {
            // A null balance logs an error and returns before any request is made, and the
            // callback is never invoked in that case.
            string path = "/betconfig/userbalance/{balance}";
            if (pathParams.balance == null) {
                UnityEngine.Debug.LogError("getUserBetHistory response failed: balance request path param is required");
                return;
            }
            path = path.Replace("{balance}", pathParams.balance);
            string queryString = "";
            List<string> qs = new List<string>();
            // Each key and value is percent-escaped, and the pairs are joined with &. For example,
            // a=1 and b=x y give ?a=1&b=x%20y. An empty dictionary adds nothing, and a null one
            // throws at the foreach.
            foreach (KeyValuePair<string, string> param in queryParams) {
                qs.Add(string.Format("{0}={1}", Uri.EscapeDataString(param.Key), Uri.EscapeDataString(param.Value)));
            }
            if (qs.Count > 0) {
                queryString = "?" + string.Join("&", qs.ToArray());
            }
            // The request runs as a coroutine, so this method returns before the response arrives;
            // results reach the caller only through the callback.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, path + queryString, sessionToken, 2, (SeamResponse seamResponse) => {
                GetUserBetHistoryResult getUserBetHistoryResult = new GetUserBetHistoryResult();
                getUserBetHistoryResult.SeamResponse = seamResponse;
                // The callback fires on both branches with the same result type. On non-Ok codes
                // BetConfigResponseModel stays null, so callers should check
                // SeamResponse.ResponseCode before reading it.
                switch (seamResponse.ResponseCode) {
                case SeamHttpStatusCodes.Ok:
                    getUserBetHistoryResult.BetConfigResponseModel = JsonHelpers.AutoDeserialize<BetConfigResponseModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(getUserBetHistoryResult);
                    }
                    break;
                default:
                    UnityEngine.Debug.LogError("getUserBetHistory response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(getUserBetHistoryResult);
                    }
                    break;
                }
            }));
        }

        public void getUserBetHistory (GetUserBetHistoryPathObject pathParams, string sessionToken, Action<GetUserBetHistoryResult> callback = null) {
            // Convenience overload that sends no query parameters.
            this.getUserBetHistory(pathParams, sessionToken, new Dictionary<string, string>(), callback);
        }

        // POST request for path: /betconfig/updateuserbet
        public void createUserBetHistory (BetConfigRequestModel betConfigRequestModel, string sessionToken, Dictionary<string, string> queryParams, Action<CreateUserBetHistoryResult> callback = null) {
            // Posts the request model serialized to JSON, and the result carries no parsed
            // payload. Unlike the other calls, a failure is not logged, so the callback's
            // SeamResponse is the only sign of an error.
            string path = "/betconfig/updateuserbet";
            string queryString = "";
            List<string> qs = new List<string>();
            foreach (KeyValuePair<string, string> param in queryParams) {
                qs.Add(string.Format("{0}={1}", Uri.EscapeDataString(param.Key), Uri.EscapeDataString(param.Value)));
            }
            if (qs.Count > 0) {
                queryString = "?" + string.Join("&", qs.ToArray());
            }
            SeamMonobehavior.RunCoroutine(SeamRequest.post(this.seamClient, path + queryString, JsonHelpers.Serialize(betConfigRequestModel).ToString(), "application/json", sessionToken, 2, (SeamResponse seamResponse) => {
                CreateUserBetHistoryResult createUserBetHistoryResult = new CreateUserBetHistoryResult();
                createUserBetHistoryResult.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode) {
                case SeamHttpStatusCodes.Ok:
                    if (callback != null) {
                        callback(createUserBetHistoryResult);
                    }
                    break;
                default:
                    if (callback != null) {
                        callback(createUserBetHistoryResult);
                    }
                    break;
                }
            }));
        }

        public void createUserBetHistory (BetConfigRequestModel betConfigRequestModel, string sessionToken, Action<CreateUserBetHistoryResult> callback = null) {
            // Same call with no query parameters.
            this.createUserBetHistory(betConfigRequestModel, sessionToken, new Dictionary<string, string>(), callback);
        }

        // POST request for path: /betconfig/userbet
        public void fetchUserBetHistory (BetRequestModel betRequestModel, string sessionToken, Dictionary<string, string> queryParams, Action<FetchUserBetHistoryResult> callback = null) {
            // Posts the balance model and, on an Ok reply, parses the same BetConfigResponseModel
            // that getUserBetHistory returns. Failures are logged and still reach the callback.
            string path = "/betconfig/userbet";
            string queryString = "";
            List<string> qs = new List<string>();
            foreach (KeyValuePair<string, string> param in queryParams) {
                qs.Add(string.Format("{0}={1}", Uri.EscapeDataString(param.Key), Uri.EscapeDataString(param.Value)));
            }
            if (qs.Count > 0) {
                queryString = "?" + string.Join("&", qs.ToArray());
            }
            SeamMonobehavior.RunCoroutine(SeamRequest.post(this.seamClient, path + queryString, JsonHelpers.Serialize(betRequestModel).ToString(), "application/json", sessionToken, 2, (SeamResponse seamResponse) => {
                FetchUserBetHistoryResult fetchUserBetHistoryResult = new FetchUserBetHistoryResult();
                fetchUserBetHistoryResult.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode) {
                case SeamHttpStatusCodes.Ok:
                    fetchUserBetHistoryResult.BetConfigResponseModel = JsonHelpers.AutoDeserialize<BetConfigResponseModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(fetchUserBetHistoryResult);
                    }
                    break;
                default:
                    UnityEngine.Debug.LogError("fetchUserBetHistory response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(fetchUserBetHistoryResult);
                    }
                    break;
                }
            }));
        }

        public void fetchUserBetHistory (BetRequestModel betRequestModel, string sessionToken, Action<FetchUserBetHistoryResult> callback = null) {
            // Same call with no query parameters.
            this.fetchUserBetHistory(betRequestModel, sessionToken, new Dictionary<string, string>(), callback);
        }

    }

    public class SeamBetconfigClientBuilder {
        /// <summary>
        /// Defaults used by Build() and Build(SeamOptions); every shorter overload funnels into the
        /// eight-argument Build.
        /// </summary>
        private const string REGION = "us-east-1";
        private const string STAGE = "integration";
        private const string END_POINT = "https://betconfig-us-east-1.backend-dev.example";
        private const string APP_ID = "APP_ID_PLACEHOLDER";
        private const string APP_SECRET = "APP_SECRET_PLACEHOLDER";
        private const string USER_SECRET = "USER_SECRET_PLACEHOLDER";
        private const string MASTER_SECRET = "";

        public SeamBetconfigClient Build () {
            // A new default SeamOptions is created for each build.
            return this.Build(new SeamOptions());
        }

        public SeamBetconfigClient Build (SeamOptions options) {
            return this.Build(REGION, STAGE, END_POINT,
                APP_ID, APP_SECRET, USER_SECRET, "", options);
        }

        public SeamBetconfigClient Build (string region, string stage, string endpoint, string appId, string appSecret, string userSecret, SeamOptions options) {
            // This overload passes a null master secret.
            return this.Build(region, stage, endpoint, appId, appSecret, userSecret, null, options);
        }

        public SeamBetconfigClient Build (string region, string stage, string endpoint, string appId, string appSecret, string userSecret, string masterSecret, SeamOptions options) {
            // Each build creates its own SeamClient, and new Uri throws UriFormatException if
            // endpoint is not a well-formed absolute URI.
            SeamClient seamClient = new SeamClient().initializeWithOptions(region, stage, new Uri(endpoint), appId, appSecret, userSecret, masterSecret, options);
            return new SeamBetconfigClient(seamClient);
        }
    }
}
