/*
 * Each video bingo call appends an escaped query string to a fixed path and serializes any request
 * model to JSON at once. It then gives SeamRequest a completion lambda, and SeamMonobehavior runs
 * the request as a coroutine. That lambda always builds a fresh result holding the raw
 * SeamResponse, parses the typed model for an Ok status, logs the code and body for any other
 * status, and then calls the optional callback. Each request method has a shorter overload that
 * sends no query parameters. Clients normally come from SeamVideobingoClientBuilder, which wires
 * one SeamClient to the environment values.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;
using Seam.SDK.videobingo.Model;
using Seam.SDK.videobingo.Result;

namespace Seam.SDK.videobingo {
    /// <summary>
    /// Wraps the video bingo endpoints. Every call runs as a coroutine and reports back only
    /// through its callback; the response model is filled on a 200 and left null otherwise.
    /// </summary>
    public class SeamVideobingoClient : SeamVideobingo {
        /// <summary>
        /// Shared by every request this client starts; only the constructor sets it, so all calls
        /// go through the same SeamClient.
        /// </summary>
        private SeamClient seamClient;

        /// <summary>
        /// Takes a SeamClient as given; SeamVideobingoClientBuilder.Build is the path that first
        /// initializes one from environment values.
        /// </summary>
        public SeamVideobingoClient (SeamClient seamClient) {
            this.seamClient = seamClient;
        }

        /// <summary>
        /// Returns a new builder on each call; the builder keeps no fields, so any instance can be
        /// reused.
        /// </summary>
        public static SeamVideobingoClientBuilder Builder () {
            return new SeamVideobingoClientBuilder();
        }

        /// <summary>
        /// Escapes each key and value with Uri.EscapeDataString and joins the pairs with '&amp;'
        /// after a leading '?'. Example: {"a b": "1&amp;2"} gives "?a%20b=1%262", and an empty
        /// dictionary gives "", which leaves the path bare. A null dictionary fails in the foreach,
        /// and a null value fails in EscapeDataString, both before any request is started. Pairs
        /// appear in the dictionary's enumeration order.
        /// </summary>
        private static string QueryString (Dictionary<string, string> queryParams) {
            List<string> qs = new List<string>();
            foreach (KeyValuePair<string, string> param in queryParams) {
                qs.Add(string.Format("{0}={1}", Uri.EscapeDataString(param.Key), Uri.EscapeDataString(param.Value)));
            }
            return qs.Count > 0 ? "?" + string.Join("&", qs.ToArray()) : "";
        }
        // GET request for path: /videobingo/engineconfig
        public void getEngineConfig (string sessionToken, Dictionary<string, string> queryParams, Action<GetEngineConfigResult> callback = null) {
            // The query string is built now, so changes made to queryParams after this call never
            // reach the request.
            string url = "/videobingo/engineconfig" + QueryString(queryParams);
            // The method returns without a result; the outcome reaches the caller only through
            // this lambda, which SeamRequest invokes with the response.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, url, sessionToken, 2, (SeamResponse seamResponse) => {
                // A new result per response, so a callback never sees a model left over from an
                // earlier call.
                GetEngineConfigResult result = new GetEngineConfigResult();
                // Set before the status check, so even a failed call hands the callback its status
                // code and raw Json.
                result.SeamResponse = seamResponse;
                // Only an exact match with SeamHttpStatusCodes.Ok counts as success; every other
                // code takes the logging branch and leaves the model unset.
                if (seamResponse.ResponseCode == SeamHttpStatusCodes.Ok) {
                    result.EngineConfigResponseModel = JsonHelpers.AutoDeserialize<EngineConfigResponseModel>(seamResponse.Json);
                }
                else {
                    UnityEngine.Debug.LogError("getEngineConfig response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                }
                // The callback runs for success and failure alike; with no callback, a success is
                // dropped and a failure shows up only in the log.
                if (callback != null) {
                    callback(result);
                }
            }));
        }

        /// <summary>
        /// An empty dictionary makes QueryString return "", so this overload requests the bare
        /// path.
        /// </summary>
        public void getEngineConfig (string sessionToken, Action<GetEngineConfigResult> callback = null) {
            this.getEngineConfig(sessionToken, new Dictionary<string, string>(), callback);
        }
        // GET request for path: /videobingo/initialstate
        public void getInitialState (string sessionToken, Dictionary<string, string> queryParams, Action<GetInitialStateResult> callback = null) {
            string url = "/videobingo/initialstate" + QueryString(queryParams);
            // Same flow as getEngineConfig, with InitialStateResponseModel as the parsed type.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, url, sessionToken, 2, (SeamResponse seamResponse) => {
                GetInitialStateResult result = new GetInitialStateResult();
                result.SeamResponse = seamResponse;
                if (seamResponse.ResponseCode == SeamHttpStatusCodes.Ok) {
                    result.InitialStateResponseModel = JsonHelpers.AutoDeserialize<InitialStateResponseModel>(seamResponse.Json);
                }
                else {
                    UnityEngine.Debug.LogError("getInitialState response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                }
                if (callback != null) {
                    callback(result);
                }
            }));
        }

        public void getInitialState (string sessionToken, Action<GetInitialStateResult> callback = null) {
            this.getInitialState(sessionToken, new Dictionary<string, string>(), callback);
        }
        // POST request for path: /videobingo/playbingo
        public void postPlayBingoHandler (PlayBingoRequestModel playBingoRequestModel, string sessionToken, Dictionary<string, string> queryParams, Action<PostPlayBingoHandlerResult> callback = null) {
            string url = "/videobingo/playbingo" + QueryString(queryParams);
            // The body is serialized here, before the coroutine starts, so edits to
            // playBingoRequestModel after this call are not sent; it goes out with the content
            // type application/json.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(this.seamClient, url, JsonHelpers.Serialize(playBingoRequestModel).ToString(), "application/json", sessionToken, 2, (SeamResponse seamResponse) => {
                PostPlayBingoHandlerResult result = new PostPlayBingoHandlerResult();
                result.SeamResponse = seamResponse;
                if (seamResponse.ResponseCode == SeamHttpStatusCodes.Ok) {
                    result.PlayBingoResponseModel = JsonHelpers.AutoDeserialize<PlayBingoResponseModel>(seamResponse.Json);
                }
                else {
                    UnityEngine.Debug.LogError("postPlayBingoHandler response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                }
                if (callback != null) {
                    callback(result);
                }
            }));
        }

        public void postPlayBingoHandler (PlayBingoRequestModel playBingoRequestModel, string sessionToken, Action<PostPlayBingoHandlerResult> callback = null) {
            // Same as the full overload, but with no query parameters.
            this.postPlayBingoHandler(playBingoRequestModel, sessionToken, new Dictionary<string, string>(), callback);
        }
        // PUT request for path: /videobingo/powerup
        public void putPowerUpHandler (PowerUpRequestModel powerUpRequestModel, string sessionToken, Dictionary<string, string> queryParams, Action<PutPowerUpHandlerResult> callback = null) {
            string url = "/videobingo/powerup" + QueryString(queryParams);
            // Sent with PUT instead of POST; otherwise the flow matches postPlayBingoHandler, and
            // the JSON body is fixed at call time.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(this.seamClient, url, JsonHelpers.Serialize(powerUpRequestModel).ToString(), "application/json", sessionToken, 2, (SeamResponse seamResponse) => {
                PutPowerUpHandlerResult result = new PutPowerUpHandlerResult();
                result.SeamResponse = seamResponse;
                if (seamResponse.ResponseCode == SeamHttpStatusCodes.Ok) {
                    result.PowerUpResponseModel = JsonHelpers.AutoDeserialize<PowerUpResponseModel>(seamResponse.Json);
                }
                else {
                    UnityEngine.Debug.LogError("putPowerUpHandler response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                }
                if (callback != null) {
                    callback(result);
                }
            }));
        }

        public void putPowerUpHandler (PowerUpRequestModel powerUpRequestModel, string sessionToken, Action<PutPowerUpHandlerResult> callback = null) {
            this.putPowerUpHandler(powerUpRequestModel, sessionToken, new Dictionary<string, string>(), callback);
        }
        // PUT request for path: /videobingo/verifybingo
        public void putVerifyBingoHandler (VerifyBingoRequestModel verifyBingoRequestModel, string sessionToken, Dictionary<string, string> queryParams, Action<PutVerifyBingoHandlerResult> callback = null) {
            string url = "/videobingo/verifybingo" + QueryString(queryParams);
            // Also a PUT whose body is serialized at call time; the callback gets a
            // VerifyBingoResponseModel only on Ok.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(this.seamClient, url, JsonHelpers.Serialize(verifyBingoRequestModel).ToString(), "application/json", sessionToken, 2, (SeamResponse seamResponse) => {
                PutVerifyBingoHandlerResult result = new PutVerifyBingoHandlerResult();
                result.SeamResponse = seamResponse;
                if (seamResponse.ResponseCode == SeamHttpStatusCodes.Ok) {
                    result.VerifyBingoResponseModel = JsonHelpers.AutoDeserialize<VerifyBingoResponseModel>(seamResponse.Json);
                }
                else {
                    UnityEngine.Debug.LogError("putVerifyBingoHandler response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                }
                if (callback != null) {
                    callback(result);
                }
            }));
        }

        public void putVerifyBingoHandler (VerifyBingoRequestModel verifyBingoRequestModel, string sessionToken, Action<PutVerifyBingoHandlerResult> callback = null) {
            this.putVerifyBingoHandler(verifyBingoRequestModel, sessionToken, new Dictionary<string, string>(), callback);
        }
        // PUT request for path: /videobingo/collectable
        public void updateCollectableHandler (CollectibleRequestModel collectibleRequestModel, string sessionToken, Dictionary<string, string> queryParams, Action<UpdateCollectableHandlerResult> callback = null) {
            string url = "/videobingo/collectable" + QueryString(queryParams);
            // The path and result type spell it collectable, while the request and response models
            // spell it Collectible; the path string is what the request uses.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(this.seamClient, url, JsonHelpers.Serialize(collectibleRequestModel).ToString(), "application/json", sessionToken, 2, (SeamResponse seamResponse) => {
                UpdateCollectableHandlerResult result = new UpdateCollectableHandlerResult();
                result.SeamResponse = seamResponse;
                if (seamResponse.ResponseCode == SeamHttpStatusCodes.Ok) {
                    result.CollectibleResponseModel = JsonHelpers.AutoDeserialize<CollectibleResponseModel>(seamResponse.Json);
                }
                else {
                    UnityEngine.Debug.LogError("updateCollectableHandler response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                }
                if (callback != null) {
                    callback(result);
                }
            }));
        }

        public void updateCollectableHandler (CollectibleRequestModel collectibleRequestModel, string sessionToken, Action<UpdateCollectableHandlerResult> callback = null) {
            this.updateCollectableHandler(collectibleRequestModel, sessionToken, new Dictionary<string, string>(), callback);
        }
        // GET request for path: /videobingo/minigame
        public void getMiniGameHandler (string sessionToken, Dictionary<string, string> queryParams, Action<GetMiniGameHandlerResult> callback = null) {
            // The /videobingo/minigame path is shared by getMiniGameHandler, updateMiniGameHandler
            // and postMiniGameHandler; only the HTTP method tells them apart, and all three parse
            // a MiniGameResponseModel.
            string url = "/videobingo/minigame" + QueryString(queryParams);
            SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, url, sessionToken, 2, (SeamResponse seamResponse) => {
                GetMiniGameHandlerResult result = new GetMiniGameHandlerResult();
                result.SeamResponse = seamResponse;
                if (seamResponse.ResponseCode == SeamHttpStatusCodes.Ok) {
                    result.MiniGameResponseModel = JsonHelpers.AutoDeserialize<MiniGameResponseModel>(seamResponse.Json);
                }
                else {
                    UnityEngine.Debug.LogError("getMiniGameHandler response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                }
                if (callback != null) {
                    callback(result);
                }
            }));
        }

        public void getMiniGameHandler (string sessionToken, Action<GetMiniGameHandlerResult> callback = null) {
            this.getMiniGameHandler(sessionToken, new Dictionary<string, string>(), callback);
        }
        // PUT request for path: /videobingo/minigame
        public void updateMiniGameHandler (MiniGameRequestModel miniGameRequestModel, string sessionToken, Dictionary<string, string> queryParams, Action<UpdateMiniGameHandlerResult> callback = null) {
            string url = "/videobingo/minigame" + QueryString(queryParams);
            // Takes the same request body type as postMiniGameHandler; it differs only in using
            // PUT and in its result type.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(this.seamClient, url, JsonHelpers.Serialize(miniGameRequestModel).ToString(), "application/json", sessionToken, 2, (SeamResponse seamResponse) => {
                UpdateMiniGameHandlerResult result = new UpdateMiniGameHandlerResult();
                result.SeamResponse = seamResponse;
                if (seamResponse.ResponseCode == SeamHttpStatusCodes.Ok) {
                    result.MiniGameResponseModel = JsonHelpers.AutoDeserialize<MiniGameResponseModel>(seamResponse.Json);
                }
                else {
                    UnityEngine.Debug.LogError("updateMiniGameHandler response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                }
                if (callback != null) {
                    callback(result);
                }
            }));
        }

        public void updateMiniGameHandler (MiniGameRequestModel miniGameRequestModel, string sessionToken, Action<UpdateMiniGameHandlerResult> callback = null) {
            this.updateMiniGameHandler(miniGameRequestModel, sessionToken, new Dictionary<string, string>(), callback);
        }
        // DELETE request for path: /videobingo/gamestate
        public void deleteGameStateHandler (string sessionToken, Dictionary<string, string> queryParams, Action<DeleteGameStateHandlerResult> callback = null) {
            string url = "/videobingo/gamestate" + QueryString(queryParams);
            // DELETE passes SeamRequest only the URL and session token, no body.
            SeamMonobehavior.RunCoroutine(SeamRequest.delete(this.seamClient, url, sessionToken, 2, (SeamResponse seamResponse) => {
                DeleteGameStateHandlerResult result = new DeleteGameStateHandlerResult();
                result.SeamResponse = seamResponse;
                // This call has no response model, so on Ok the result carries only SeamResponse;
                // callers read SeamResponse.ResponseCode to know whether the delete worked.
                if (seamResponse.ResponseCode == SeamHttpStatusCodes.Ok) {
                }
                else {
                    UnityEngine.Debug.LogError("deleteGameStateHandler response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                }
                if (callback != null) {
                    callback(result);
                }
            }));
        }

        public void deleteGameStateHandler (string sessionToken, Action<DeleteGameStateHandlerResult> callback = null) {
            // Deletes with no query parameters.
            this.deleteGameStateHandler(sessionToken, new Dictionary<string, string>(), callback);
        }
        // POST request for path: /videobingo/minigame
        public void postMiniGameHandler (MiniGameRequestModel miniGameRequestModel, string sessionToken, Dictionary<string, string> queryParams, Action<PostMiniGameHandlerResult> callback = null) {
            string url = "/videobingo/minigame" + QueryString(queryParams);
            // POST counterpart of updateMiniGameHandler on the same path, and its body is likewise
            // serialized at call time.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(this.seamClient, url, JsonHelpers.Serialize(miniGameRequestModel).ToString(), "application/json", sessionToken, 2, (SeamResponse seamResponse) => {
                PostMiniGameHandlerResult result = new PostMiniGameHandlerResult();
                result.SeamResponse = seamResponse;
                if (seamResponse.ResponseCode == SeamHttpStatusCodes.Ok) {
                    result.MiniGameResponseModel = JsonHelpers.AutoDeserialize<MiniGameResponseModel>(seamResponse.Json);
                }
                else {
                    UnityEngine.Debug.LogError("postMiniGameHandler response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                }
                if (callback != null) {
                    callback(result);
                }
            }));
        }

        public void postMiniGameHandler (MiniGameRequestModel miniGameRequestModel, string sessionToken, Action<PostMiniGameHandlerResult> callback = null) {
            this.postMiniGameHandler(miniGameRequestModel, sessionToken, new Dictionary<string, string>(), callback);
        }
    }

    /// <summary>
    /// Builds clients from the given environment values.
    /// </summary>
    public class SeamVideobingoClientBuilder {
        /// <summary>
        /// Each Build makes its own SeamClient, so clients built separately share no state through
        /// it.
        /// </summary>
        public SeamVideobingoClient Build (string region, string stage, string endpoint, string appId, string appSecret, string userSecret, string masterSecret, SeamOptions options) {
            // new Uri(endpoint) throws for a null or malformed endpoint before any client exists.
            // The string arguments are forwarded by position, so their order must match
            // initializeWithOptions; a swap would still compile.
            SeamClient seamClient = new SeamClient().initializeWithOptions(region, stage, new Uri(endpoint), appId, appSecret, userSecret, masterSecret, options);
            return new SeamVideobingoClient(seamClient);
        }
    }
}
