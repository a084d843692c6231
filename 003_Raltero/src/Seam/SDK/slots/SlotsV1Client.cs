/*
 * Wraps a SeamClient with one call per slots HTTP endpoint: listing games, initialising a game,
 * spinning, free spinning and claiming. Calls follow the same path: put gameId into the URL
 * template where there is one, append escaped query parameters, and start a SeamRequest coroutine
 * through SeamMonobehavior. In the response handler, each call builds a typed result, deserializes
 * the body only on an Ok status, logs other statuses, and passes the result to the optional
 * callback. GET calls use user auth; POST calls send a session token. SeamSlotsClientBuilder
 * creates the wrapped SeamClient from configuration values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Seam.SDK.Core;
using Seam.SDK.slots.Model;
using Seam.SDK.slots.Path;
using Seam.SDK.slots.Result;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.slots
{
    public class SeamSlotsClient : SeamSlots
    {
        /// <summary>
        /// The only state this class holds; it is passed as the first argument to every SeamRequest
        /// call, so all instances built around the same client share its configuration.
        /// </summary>
        private SeamClient seamClient;

        public SeamSlotsClient(SeamClient seamClient)
        {
            this.seamClient = seamClient;
        }

        /// <summary>
        /// Write-only: the value is forwarded to the wrapped client's property and not stored here,
        /// and there is no getter.
        /// </summary>
        public bool OperateAsMaster
        {
            set { seamClient.OperateAsMaster = value; }
        }

        /// <summary>
        /// Entry point equivalent to constructing SeamSlotsClientBuilder directly.
        /// </summary>
        public static SeamSlotsClientBuilder Builder()
        {
            return new SeamSlotsClientBuilder();
        }

        /// <summary>
        /// Sends a GET to the game's init path with user auth and no body. pathParams and
        /// queryParams must be non-null, because gameId is read and the dictionary enumerated
        /// without any null check on either. The callback is optional and receives the result on
        /// both success and failure, but not when gameId is null.
        /// </summary>
        public void init(InitPathObject pathParams, Dictionary<string, string> queryParams, System.Action<InitResult> callback = null)
        {
            // Same template as initGame; this overload differs by using GET with user auth instead
            // of a POSTed body with a session token.
            string path = "/slots/v1/games/{gameId}/init";

            // A missing gameId ends the call after logging: no request is started and the callback
            // is never invoked, so a caller waiting on it gets no notification.
            if (pathParams.gameId == null) {
                Debug.LogError("init response failed: gameId request path param is required");
                return;
            }
            
            // Plain text replacement: for example, gameId "g1" gives "/slots/v1/games/g1/init".
            path = path.Replace("{gameId}", pathParams.gameId);

            // Each key and value is percent-escaped separately and the pairs are joined with &.
            // For example, {"a b": "x&y", "n": "1"} yields "?a%20b=x%26y&n=1", in dictionary
            // enumeration order. An empty dictionary leaves this empty, so no bare ? is appended.
            // A null value makes Uri.EscapeDataString throw.
            var queryBuilder = "";
            var queryParameters = new List<string>();
            foreach (KeyValuePair<string, string> kvp in queryParams)
            {
                queryParameters.Add(string.Format("{0}={1}", Uri.EscapeDataString(kvp.Key), Uri.EscapeDataString(kvp.Value)));
            }

            if (queryParameters.Count > 0)
            {
                queryBuilder = "?" + string.Join("&", queryParameters.ToArray());
            }
            
            // The lambda is the response handler given to SeamRequest.get; it receives the
            // SeamResponse and is the only place the callback is invoked.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryBuilder, (int) RequestAuthType.USER, (seamResponse) =>
            {
                // A fresh result is made per response, with the raw response attached first, so
                // even a failed call gives the callback its status code and body.
                var initResult = new InitResult();
                initResult.SeamResponse = seamResponse;

                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // Only an Ok status fills the model; any other code falls to default and
                        // leaves it null.
                        initResult.SlotsV1InitResponseModel = JsonHelpers.AutoDeserialize<SlotsV1InitResponseModel>(seamResponse.Json);
                        
                        if (callback != null)
                        {
                            callback(initResult);
                        }

                        break;
                    // Failures are logged with their status and body, and the callback still
                    // receives the result with a null model. Callers must therefore check the
                    // response code, or the model for null, before reading it.
                    default:
                        Debug.LogError("init response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        
                        if (callback != null)
                        {
                            callback(initResult);
                        }
                    
                        break;
                }
            }));
        }

        /// <summary>
        /// Passes an empty dictionary, so the URL gets no query string.
        /// </summary>
        public void init(InitPathObject pathParams, System.Action<InitResult> callback = null)
        {
            init(pathParams, new Dictionary<string, string>(), callback);
        }

        /// <summary>
        /// POSTs the serialized init model as JSON to the same init path, using session auth with
        /// the given token. It follows the same rules as init: a null gameId returns early with no
        /// callback, and a non-Ok status delivers a result whose model is null.
        /// </summary>
        public void initGame(SlotsV1InitModel slotsV1InitModel, InitGamePathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, System.Action<InitGameResult> callback = null)
        {
            string path = "/slots/v1/games/{gameId}/init";

            if (pathParams.gameId == null) {
                Debug.LogError("initGame response failed: gameId request path param is required");
                return;
            }
            
            path = path.Replace("{gameId}", pathParams.gameId);

            var queryBuilder = "";
            var queryParameters = new List<string>();
            foreach (KeyValuePair<string, string> kvp in queryParams)
            {
                queryParameters.Add(string.Format("{0}={1}", Uri.EscapeDataString(kvp.Key), Uri.EscapeDataString(kvp.Value)));
            }

            if (queryParameters.Count > 0)
            {
                queryBuilder = "?" + string.Join("&", queryParameters.ToArray());
            }

            // The body is the output of JsonHelpers.Serialize turned into a string and sent as
            // application/json; RequestAuthType.SESSION goes with the sessionToken argument.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryBuilder, (JsonHelpers.Serialize(slotsV1InitModel)).ToString(), "application/json", sessionToken, (int) RequestAuthType.SESSION, (seamResponse) =>
            {
                var initGameResult = new InitGameResult();
                initGameResult.SeamResponse = seamResponse;

                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        initGameResult.SlotsV1InitResponseModel = JsonHelpers.AutoDeserialize<SlotsV1InitResponseModel>(seamResponse.Json);
                        
                        if (callback != null)
                        {
                            callback(initGameResult);
                        }

                        break;
                    default:
                        Debug.LogError("initGame response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        
                        if (callback != null)
                        {
                            callback(initGameResult);
                        }
                    
                        break;
                }
            }));
        }

        /// <summary>
        /// Passes an empty dictionary, so the URL gets no query string.
        /// </summary>
        public void initGame(SlotsV1InitModel slotsV1InitModel, InitGamePathObject pathParams, string sessionToken, System.Action<InitGameResult> callback = null)
        {
            initGame(slotsV1InitModel, pathParams, sessionToken, new Dictionary<string, string>(), callback);
        }

        /// <summary>
        /// POSTs a spin request for the game under session auth and reports the outcome as a
        /// SpinResult. Its preconditions and callback rules match initGame's.
        /// </summary>
        public void spin(SlotsV1SpinRequestModel slotsV1SpinRequestModel, SpinPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, System.Action<SpinResult> callback = null)
        {
            string path = "/slots/v1/games/{gameId}/spin";

            if (pathParams.gameId == null) {
                Debug.LogError("spin response failed: gameId request path param is required");
                return;
            }
            
            path = path.Replace("{gameId}", pathParams.gameId);

            var queryBuilder = "";
            var queryParameters = new List<string>();
            foreach (KeyValuePair<string, string> kvp in queryParams)
            {
                queryParameters.Add(string.Format("{0}={1}", Uri.EscapeDataString(kvp.Key), Uri.EscapeDataString(kvp.Value)));
            }

            if (queryParameters.Count > 0)
            {
                queryBuilder = "?" + string.Join("&", queryParameters.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryBuilder, (JsonHelpers.Serialize(slotsV1SpinRequestModel)).ToString(), "application/json", sessionToken, (int) RequestAuthType.SESSION, (seamResponse) =>
            {
                var spinResult = new SpinResult();
                spinResult.SeamResponse = seamResponse;

                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // On Ok, tokensBet, tokensWon and tokenBalance come from this model; on
                        // failure it stays null, so none of them can be read.
                        spinResult.SlotsV1SpinResponseModel = JsonHelpers.AutoDeserialize<SlotsV1SpinResponseModel>(seamResponse.Json);
                        
                        if (callback != null)
                        {
                            callback(spinResult);
                        }

                        break;
                    default:
                        Debug.LogError("spin response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        
                        if (callback != null)
                        {
                            callback(spinResult);
                        }
                    
                        break;
                }
            }));
        }

        /// <summary>
        /// Passes an empty dictionary, so the URL gets no query string.
        /// </summary>
        public void spin(SlotsV1SpinRequestModel slotsV1SpinRequestModel, SpinPathObject pathParams, string sessionToken, System.Action<SpinResult> callback = null)
        {
            spin(slotsV1SpinRequestModel, pathParams, sessionToken, new Dictionary<string, string>(), callback);
        }

        /// <summary>
        /// POSTs the claim dictionary and claimHash for the game; on Ok the ClaimResult holds the
        /// resulting token balance.
        /// </summary>
        public void claim(SlotsV1ClaimRequestModel slotsV1ClaimRequestModel, ClaimPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, System.Action<ClaimResult> callback = null)
        {
            string path = "/slots/v1/games/{gameId}/claim";

            if (pathParams.gameId == null) {
                Debug.LogError("claim response failed: gameId request path param is required");
                return;
            }
            
            path = path.Replace("{gameId}", pathParams.gameId);

            var queryBuilder = "";
            var queryParameters = new List<string>();
            foreach (KeyValuePair<string, string> kvp in queryParams)
            {
                queryParameters.Add(string.Format("{0}={1}", Uri.EscapeDataString(kvp.Key), Uri.EscapeDataString(kvp.Value)));
            }

            if (queryParameters.Count > 0)
            {
                queryBuilder = "?" + string.Join("&", queryParameters.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryBuilder, (JsonHelpers.Serialize(slotsV1ClaimRequestModel)).ToString(), "application/json", sessionToken, (int) RequestAuthType.SESSION, (seamResponse) =>
            {
                var claimResult = new ClaimResult();
                claimResult.SeamResponse = seamResponse;

                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        claimResult.SlotsV1ClaimResponseModel = JsonHelpers.AutoDeserialize<SlotsV1ClaimResponseModel>(seamResponse.Json);
                        
                        if (callback != null)
                        {
                            callback(claimResult);
                        }

                        break;
                    default:
                        Debug.LogError("claim response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        
                        if (callback != null)
                        {
                            callback(claimResult);
                        }
                    
                        break;
                }
            }));
        }

        /// <summary>
        /// Passes an empty dictionary, so the URL gets no query string.
        /// </summary>
        public void claim(SlotsV1ClaimRequestModel slotsV1ClaimRequestModel, ClaimPathObject pathParams, string sessionToken, System.Action<ClaimResult> callback = null)
        {
            claim(slotsV1ClaimRequestModel, pathParams, sessionToken, new Dictionary<string, string>(), callback);
        }

        /// <summary>
        /// Uses the same request and response models as spin but posts to the freespin path and
        /// wraps the reply in a FreeSpinResult, so the same field-reading code serves both.
        /// </summary>
        public void freeSpin(SlotsV1SpinRequestModel slotsV1SpinRequestModel, FreeSpinPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, System.Action<FreeSpinResult> callback = null)
        {
            string path = "/slots/v1/games/{gameId}/freespin";

            if (pathParams.gameId == null) {
                Debug.LogError("freeSpin response failed: gameId request path param is required");
                return;
            }
            
            path = path.Replace("{gameId}", pathParams.gameId);

            var queryBuilder = "";
            var queryParameters = new List<string>();
            foreach (KeyValuePair<string, string> kvp in queryParams)
            {
                queryParameters.Add(string.Format("{0}={1}", Uri.EscapeDataString(kvp.Key), Uri.EscapeDataString(kvp.Value)));
            }

            if (queryParameters.Count > 0)
            {
                queryBuilder = "?" + string.Join("&", queryParameters.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryBuilder, (JsonHelpers.Serialize(slotsV1SpinRequestModel)).ToString(), "application/json", sessionToken, (int) RequestAuthType.SESSION, (seamResponse) =>
            {
                var freeSpinResult = new FreeSpinResult();
                freeSpinResult.SeamResponse = seamResponse;

                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        freeSpinResult.SlotsV1SpinResponseModel = JsonHelpers.AutoDeserialize<SlotsV1SpinResponseModel>(seamResponse.Json);
                        
                        if (callback != null)
                        {
                            callback(freeSpinResult);
                        }

                        break;
                    default:
                        Debug.LogError("freeSpin response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        
                        if (callback != null)
                        {
                            callback(freeSpinResult);
                        }
                    
                        break;
                }
            }));
        }

        /// <summary>
        /// Passes an empty dictionary, so the URL gets no query string.
        /// </summary>
        public void freeSpin(SlotsV1SpinRequestModel slotsV1SpinRequestModel, FreeSpinPathObject pathParams, string sessionToken, System.Action<FreeSpinResult> callback = null)
        {
            freeSpin(slotsV1SpinRequestModel, pathParams, sessionToken, new Dictionary<string, string>(), callback);
        }

        /// <summary>
        /// Lists games with a GET under user auth. There is no path parameter, so unlike the other
        /// calls this one has no early return and always starts a request, given a non-null
        /// queryParams.
        /// </summary>
        public void games(Dictionary<string, string> queryParams, System.Action<GamesResult> callback = null)
        {
            string path = "/slots/v1/games";

            var queryBuilder = "";
            var queryParameters = new List<string>();
            foreach (KeyValuePair<string, string> kvp in queryParams)
            {
                queryParameters.Add(string.Format("{0}={1}", Uri.EscapeDataString(kvp.Key), Uri.EscapeDataString(kvp.Value)));
            }

            if (queryParameters.Count > 0)
            {
                queryBuilder = "?" + string.Join("&", queryParameters.ToArray());
            }
            
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryBuilder, (int) RequestAuthType.USER, (seamResponse) =>
            {
                var gamesResult = new GamesResult();
                gamesResult.SeamResponse = seamResponse;

                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // The body is deserialized as a list of SlotsV1GameInfoModel entries.
                        gamesResult.SlotsV1GamesResponseModel = JsonHelpers.AutoDeserialize<SlotsV1GamesResponseModel>(seamResponse.Json);
                        
                        if (callback != null)
                        {
                            callback(gamesResult);
                        }

                        break;
                    default:
                        Debug.LogError("games response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        
                        if (callback != null)
                        {
                            callback(gamesResult);
                        }
                    
                        break;
                }
            }));
        }

        /// <summary>
        /// Passes an empty dictionary, so the URL gets no query string.
        /// </summary>
        public void games(System.Action<GamesResult> callback = null)
        {
            games(new Dictionary<string, string>(), callback);
        }
    }
    
    /// <summary>
    /// Creates a SeamSlotsClient around a newly initialized SeamClient; the shorter overloads chain
    /// to the eight-argument Build, filling gaps from the constants below.
    /// </summary>
    public class SeamSlotsClientBuilder
    {
        /// <summary>
        /// Read only by Build() and Build(SeamOptions); the overloads that take explicit values
        /// ignore them.
        /// </summary>
        private const string REGION =           "us-east-1";
        private const string STAGE =            "integration";
        private const string END_POINT =        "https://api-us-east-1.game-service.example";
        private const string APP_ID =           "YOUR_APP_ID";
        private const string APP_SECRET =       "YOUR_APP_SECRET";
        private const string USER_SECRET =      "YOUR_USER_SECRET";
        private const string MASTER_SECRET =    "";
        
        public SeamSlotsClient Build()
        {
            // Uses every constant together with a default SeamOptions.
            return Build(new SeamOptions());
        }
        
        public SeamSlotsClient Build(SeamOptions options)
        {
            // Uses every constant, including MASTER_SECRET, with the caller's options.
            return Build(REGION, STAGE, END_POINT, APP_ID, APP_SECRET, USER_SECRET, MASTER_SECRET, options);
        }
        
        /// <summary>
        /// Passes null as the master secret, unlike Build(SeamOptions), which passes the
        /// MASTER_SECRET constant.
        /// </summary>
        public SeamSlotsClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, SeamOptions options)
        {
            return Build(region, stage, endpoint, appId, appSecret, userSecret, null, options);
        }
        
        /// <summary>
        /// The endpoint string is parsed with new Uri, so a null, malformed or relative endpoint
        /// throws here before any client is created.
        /// </summary>
        public SeamSlotsClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, string masterSecret, SeamOptions options)
        {
            // Each call constructs a new SeamClient; the value returned by initializeWithOptions
            // is what gets wrapped.
            var seamClient = new SeamClient().initializeWithOptions(region, stage, new Uri(endpoint), appId, appSecret, userSecret, masterSecret, options);
            return new SeamSlotsClient(seamClient);
        }
    }
}
