/*
 * Sends jackpot HTTP requests through one SeamClient, with a method, usually two overloads, per
 * endpoint: create, retrieve, update, overwrite, delete, search, config, status, claim and
 * feed-rate update. Each call checks its required path or query values, puts path values into a
 * route template, escapes and appends query pairs, and hands the request to
 * SeamMonobehavior.RunCoroutine. The response delegate builds a result holding the raw
 * SeamResponse and, for the expected status code, the deserialized model, then invokes the
 * callback. When a required value is missing, the method only logs an error and never calls back.
 * Config, status and claim also pass a caller-supplied sessionToken.
 */
namespace Seam.SDK.jackpots{
using System;
using System.Collections.Generic;
using UnityEngine;
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;

using Seam.SDK.jackpots.Model;
using Seam.SDK.jackpots.Path;
using Seam.SDK.jackpots.Result;

    /// <summary>
    /// Implements SeamJackpots over a single SeamClient; obtain one through Builder().Build(...) or
    /// by passing a SeamClient to the constructor.
    /// </summary>
    public class SeamJackpotsClient : SeamJackpots {
        

        /// <summary>
        /// The only state. Every request goes through it, and OperateAsMaster writes into it, so
        /// clients built on the same SeamClient share that flag.
        /// </summary>
        private SeamClient seamClient;

        /// <summary>
        /// Keeps the reference as given without checking it. A null seamClient fails only later,
        /// with a NullReferenceException when a request or OperateAsMaster first uses it.
        /// </summary>
        public SeamJackpotsClient (SeamClient seamClient)
        {
            this.seamClient = seamClient;
        }

        /// <summary>
        /// Write-only: there is no getter, and the setter only sets the flag on the held
        /// SeamClient; this class never reads it back.
        /// </summary>
        public bool OperateAsMaster
        {
            set { seamClient.OperateAsMaster = value; }
        }
        /// <summary>
        /// Static shortcut that returns a new builder. Each Build call on that builder creates its
        /// own SeamClient.
        /// </summary>
        public static SeamJackpotsClientBuilder Builder ()
        {
            return new SeamJackpotsClientBuilder();
        }
        
        
        
        /// <summary>
        /// Creates a jackpot by posting jackpotModel as JSON to the create route. Success is
        /// recognised only by status 201: on that code JackpotModel is parsed from the body. On any
        /// other code the status and body are logged, and the result goes back with JackpotModel
        /// null. queryParams is enumerated directly, so it must not be null; pass an empty
        /// dictionary or use the shorter overload for no query.
        /// </summary>
        public void postJackpotCreate (JackpotModel jackpotModel, Dictionary<string, string> queryParams, Action<PostJackpotCreateResult> callback = null)
        {
            var path = "/jackpots/v1/create";
            var query = "";
            List<string> queryStringList = new List<string>();
    
            // Both key and value go through Uri.EscapeDataString, so a space or '&' inside a value
            // is sent as %20 or %26 rather than splitting the pair.
            foreach (KeyValuePair<string, string> kv in queryParams)
            {
                queryStringList.Add(string.Format("{0}={1}", Uri.EscapeDataString(kv.Key), Uri.EscapeDataString(kv.Value)));
            }
            // With an empty dictionary no '?' is added and the bare path is sent. Otherwise the
            // pairs are joined with '&' in the dictionary's enumeration order; for example
            // {"query":"gold tier","n":"1"} gives ?query=gold%20tier&n=1.
            if(queryStringList.Count > 0)
            {
                query = "?"+string.Join("&", queryStringList.ToArray());
            }
                
            // The method itself returns nothing, so the outcome reaches the caller only through
            // this delegate, which runs when SeamClient delivers a SeamResponse.
            SeamMonobehavior.RunCoroutine(seamClient.post(path + query, jackpotModel.Serialize().ToString(), "application/json", 3, delegate(SeamResponse seamResponse) {
                PostJackpotCreateResult result = new PostJackpotCreateResult();
                // SeamResponse is attached before the status check, so failed calls still let the
                // callback see the raw code and JSON.
                result.SeamResponse = seamResponse;
                switch(seamResponse.ResponseCode) {
                    // Only 201 counts as success here; every other code, 200 included, goes to the
                    // default branch.
                    case 201:
                        result.JackpotModel = seamResponse.Json.AutoDeserialize<JackpotModel>();
                        if (callback != null) {
                            callback(result);
                        }
                    break;
                    default:
                        // Failures are logged and the callback is still invoked, so callers must
                        // test JackpotModel for null or inspect SeamResponse.ResponseCode.
                        Debug.LogError("postJackpotCreate response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                    break;
                }
            }));
        }
        
        /// <summary>
        /// Sends no query string by passing an empty dictionary to the full overload.
        /// </summary>
        public void postJackpotCreate (JackpotModel jackpotModel, Action<PostJackpotCreateResult> callback = null)
        {
            postJackpotCreate(jackpotModel, new Dictionary<string, string>(), callback);
        }
        
        
        
        
        /// <summary>
        /// Fetches one jackpot by id with a GET to the retrieve route. When pathParams.id is null
        /// the method logs an error and returns before any request, and the callback is never
        /// invoked, so a caller waiting only on the callback gets no signal in that case.
        /// </summary>
        public void getJackpotRetrieve (GetJackpotRetrievePathObject pathParams, Dictionary<string, string> queryParams, Action<GetJackpotRetrieveResult> callback = null)
        {
            var path = "/jackpots/v1/retrieve/{id}";
            // Only null is rejected. pathParams itself must be non-null, or this line throws.
            if(pathParams.id == null)
            {
                Debug.LogError("getJackpotRetrieve response failed: id request path param is required");
                return;
            }
            // The id is put in as given, without the escaping that query values get.
            path = path.Replace("{id}", ""+pathParams.id);
            var query = "";
            List<string> queryStringList = new List<string>();
    
            foreach (KeyValuePair<string, string> kv in queryParams)
            {
                queryStringList.Add(string.Format("{0}={1}", Uri.EscapeDataString(kv.Key), Uri.EscapeDataString(kv.Value)));
            }
            if(queryStringList.Count > 0)
            {
                query = "?"+string.Join("&", queryStringList.ToArray());
            }
                
            SeamMonobehavior.RunCoroutine(seamClient.get(path + query, 3, delegate(SeamResponse seamResponse) {
                GetJackpotRetrieveResult result = new GetJackpotRetrieveResult();
                result.SeamResponse = seamResponse;
                switch(seamResponse.ResponseCode) {
                    // On SeamHttpStatusCodes.Ok the body is deserialized into JackpotModel. Any
                    // other code logs and returns the result with JackpotModel null.
                    case SeamHttpStatusCodes.Ok:
                        result.JackpotModel = seamResponse.Json.AutoDeserialize<JackpotModel>();
                        if (callback != null) {
                            callback(result);
                        }
                    break;
                    default:
                        Debug.LogError("getJackpotRetrieve response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                    break;
                }
            }));
        }
        
        /// <summary>
        /// Same call with an empty query dictionary.
        /// </summary>
        public void getJackpotRetrieve (GetJackpotRetrievePathObject pathParams, Action<GetJackpotRetrieveResult> callback = null)
        {
            getJackpotRetrieve(pathParams, new Dictionary<string, string>(), callback);
        }
        
        
        
        
        /// <summary>
        /// Posts jackpotModel as JSON to the update route and, on SeamHttpStatusCodes.Ok rather
        /// than the 201 used by create, parses the returned JackpotModel into the result. The query
        /// handling and the failure path match postJackpotCreate.
        /// </summary>
        public void postJackpotUpdate (JackpotModel jackpotModel, Dictionary<string, string> queryParams, Action<PostJackpotUpdateResult> callback = null)
        {
            var path = "/jackpots/v1/update";
            var query = "";
            List<string> queryStringList = new List<string>();
    
            foreach (KeyValuePair<string, string> kv in queryParams)
            {
                queryStringList.Add(string.Format("{0}={1}", Uri.EscapeDataString(kv.Key), Uri.EscapeDataString(kv.Value)));
            }
            if(queryStringList.Count > 0)
            {
                query = "?"+string.Join("&", queryStringList.ToArray());
            }
                
            SeamMonobehavior.RunCoroutine(seamClient.post(path + query, jackpotModel.Serialize().ToString(), "application/json", 3, delegate(SeamResponse seamResponse) {
                PostJackpotUpdateResult result = new PostJackpotUpdateResult();
                result.SeamResponse = seamResponse;
                switch(seamResponse.ResponseCode) {
                    case SeamHttpStatusCodes.Ok:
                        result.JackpotModel = seamResponse.Json.AutoDeserialize<JackpotModel>();
                        if (callback != null) {
                            callback(result);
                        }
                    break;
                    default:
                        Debug.LogError("postJackpotUpdate response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                    break;
                }
            }));
        }
        
        /// <summary>
        /// Same call with an empty query dictionary.
        /// </summary>
        public void postJackpotUpdate (JackpotModel jackpotModel, Action<PostJackpotUpdateResult> callback = null)
        {
            postJackpotUpdate(jackpotModel, new Dictionary<string, string>(), callback);
        }
        
        
        
        
        /// <summary>
        /// Sends jackpotModel with a PUT. The route string is the same one postJackpotUpdate posts
        /// to, so only the HTTP verb and the result type tell the two calls apart. On
        /// SeamHttpStatusCodes.Ok the returned JackpotModel is parsed.
        /// </summary>
        public void putJackpotOverwite (JackpotModel jackpotModel, Dictionary<string, string> queryParams, Action<PutJackpotOverwiteResult> callback = null)
        {
            var path = "/jackpots/v1/update";
            var query = "";
            List<string> queryStringList = new List<string>();
    
            foreach (KeyValuePair<string, string> kv in queryParams)
            {
                queryStringList.Add(string.Format("{0}={1}", Uri.EscapeDataString(kv.Key), Uri.EscapeDataString(kv.Value)));
            }
            if(queryStringList.Count > 0)
            {
                query = "?"+string.Join("&", queryStringList.ToArray());
            }
                
            SeamMonobehavior.RunCoroutine(seamClient.put(path + query, jackpotModel.Serialize().ToString(), "application/json", 3, delegate(SeamResponse seamResponse) {
                PutJackpotOverwiteResult result = new PutJackpotOverwiteResult();
                result.SeamResponse = seamResponse;
                switch(seamResponse.ResponseCode) {
                    case SeamHttpStatusCodes.Ok:
                        result.JackpotModel = seamResponse.Json.AutoDeserialize<JackpotModel>();
                        if (callback != null) {
                            callback(result);
                        }
                    break;
                    default:
                        Debug.LogError("putJackpotOverwite response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                    break;
                }
            }));
        }
        
        /// <summary>
        /// Same call with an empty query dictionary.
        /// </summary>
        public void putJackpotOverwite (JackpotModel jackpotModel, Action<PutJackpotOverwiteResult> callback = null)
        {
            putJackpotOverwite(jackpotModel, new Dictionary<string, string>(), callback);
        }
        
        
        
        
        /// <summary>
        /// Deletes a jackpot by id with an HTTP DELETE. The null-id check and the id substitution
        /// work as in getJackpotRetrieve, including the early return without a callback.
        /// </summary>
        public void deleteJackpotDelete (DeleteJackpotDeletePathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteJackpotDeleteResult> callback = null)
        {
            var path = "/jackpots/v1/delete/{id}";
            if(pathParams.id == null)
            {
                Debug.LogError("deleteJackpotDelete response failed: id request path param is required");
                return;
            }
            path = path.Replace("{id}", ""+pathParams.id);
            var query = "";
            List<string> queryStringList = new List<string>();
    
            foreach (KeyValuePair<string, string> kv in queryParams)
            {
                queryStringList.Add(string.Format("{0}={1}", Uri.EscapeDataString(kv.Key), Uri.EscapeDataString(kv.Value)));
            }
            if(queryStringList.Count > 0)
            {
                query = "?"+string.Join("&", queryStringList.ToArray());
            }
                
            // No body is sent, only the route with its id and any query string.
            SeamMonobehavior.RunCoroutine(seamClient.delete(path + query, 3, delegate(SeamResponse seamResponse) {
                DeleteJackpotDeleteResult result = new DeleteJackpotDeleteResult();
                result.SeamResponse = seamResponse;
                // The switch has only a default branch. Every code, success or failure, reaches
                // the callback with nothing parsed and nothing logged, so callers decide success
                // from result.SeamResponse.ResponseCode.
                switch(seamResponse.ResponseCode) {
                    default:
                        if (callback != null) {
                            callback(result);
                        }
                    break;
                }
            }));
        }
        
        /// <summary>
        /// Same call with an empty query dictionary.
        /// </summary>
        public void deleteJackpotDelete (DeleteJackpotDeletePathObject pathParams, Action<DeleteJackpotDeleteResult> callback = null)
        {
            deleteJackpotDelete(pathParams, new Dictionary<string, string>(), callback);
        }
        
        
        
        
        /// <summary>
        /// Searches jackpots with a GET whose filter comes entirely from queryParams. There is no
        /// overload without queryParams because a "query" key is required. On
        /// SeamHttpStatusCodes.Ok the body is parsed into JackpotSearchResultModel; other codes log
        /// and return it null.
        /// </summary>
        public void getJackpotSearch (Dictionary<string, string> queryParams, Action<GetJackpotSearchResult> callback = null)
        {
            var path = "/jackpots/v1/search";
            var query = "";
            List<string> queryStringList = new List<string>();
    
            // Only the key's presence is checked, before any pair is built. A missing key logs,
            // sends nothing and skips the callback. Its value is escaped like any other, for
            // example "gold tier" becomes gold%20tier.
            if(!queryParams.ContainsKey("query"))
            {
                Debug.LogError("getJackpotSearch response failed: query request querystring param is required");
                return;
            }
            foreach (KeyValuePair<string, string> kv in queryParams)
            {
                queryStringList.Add(string.Format("{0}={1}", Uri.EscapeDataString(kv.Key), Uri.EscapeDataString(kv.Value)));
            }
            if(queryStringList.Count > 0)
            {
                query = "?"+string.Join("&", queryStringList.ToArray());
            }
                
            SeamMonobehavior.RunCoroutine(seamClient.get(path + query, 3, delegate(SeamResponse seamResponse) {
                GetJackpotSearchResult result = new GetJackpotSearchResult();
                result.SeamResponse = seamResponse;
                switch(seamResponse.ResponseCode) {
                    case SeamHttpStatusCodes.Ok:
                        result.JackpotSearchResultModel = seamResponse.Json.AutoDeserialize<JackpotSearchResultModel>();
                        if (callback != null) {
                            callback(result);
                        }
                    break;
                    default:
                        Debug.LogError("getJackpotSearch response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                    break;
                }
            }));
        }
        
        
        
        
        
        /// <summary>
        /// Reads one game's jackpot configuration. Unlike the calls above, it uses the
        /// seamClient.get overload that also takes the caller's sessionToken. A null gameId logs
        /// and returns without calling back. On SeamHttpStatusCodes.Ok the body becomes
        /// JackpotConfigModel.
        /// </summary>
        public void getJackpotJackpotConfig (GetJackpotJackpotConfigPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetJackpotJackpotConfigResult> callback = null)
        {
            var path = "/jackpots/v1/config/{gameId}";
            if(pathParams.gameId == null)
            {
                Debug.LogError("getJackpotJackpotConfig response failed: gameId request path param is required");
                return;
            }
            path = path.Replace("{gameId}", ""+pathParams.gameId);
            var query = "";
            List<string> queryStringList = new List<string>();
    
            foreach (KeyValuePair<string, string> kv in queryParams)
            {
                queryStringList.Add(string.Format("{0}={1}", Uri.EscapeDataString(kv.Key), Uri.EscapeDataString(kv.Value)));
            }
            if(queryStringList.Count > 0)
            {
                query = "?"+string.Join("&", queryStringList.ToArray());
            }
                
            // sessionToken is passed on unchanged; this method does not check it for null or
            // empty.
            SeamMonobehavior.RunCoroutine(seamClient.get(path + query, sessionToken, 2, delegate(SeamResponse seamResponse) {
                GetJackpotJackpotConfigResult result = new GetJackpotJackpotConfigResult();
                result.SeamResponse = seamResponse;
                switch(seamResponse.ResponseCode) {
                    case SeamHttpStatusCodes.Ok:
                        result.JackpotConfigModel = seamResponse.Json.AutoDeserialize<JackpotConfigModel>();
                        if (callback != null) {
                            callback(result);
                        }
                    break;
                    default:
                        Debug.LogError("getJackpotJackpotConfig response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                    break;
                }
            }));
        }
        
        /// <summary>
        /// Keeps pathParams and sessionToken and only drops the query dictionary.
        /// </summary>
        public void getJackpotJackpotConfig (GetJackpotJackpotConfigPathObject pathParams, string sessionToken, Action<GetJackpotJackpotConfigResult> callback = null)
        {
            getJackpotJackpotConfig(pathParams, sessionToken, new Dictionary<string, string>(), callback);
        }
        
        
        
        /// <summary>
        /// Same flow as getJackpotJackpotConfig against the status route, including the
        /// sessionToken and the gameId check. On SeamHttpStatusCodes.Ok it parses a
        /// JackpotStatusModel.
        /// </summary>
        public void getJackpotStatus (GetJackpotStatusPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetJackpotStatusResult> callback = null)
        {
            var path = "/jackpots/v1/status/{gameId}";
            if(pathParams.gameId == null)
            {
                Debug.LogError("getJackpotStatus response failed: gameId request path param is required");
                return;
            }
            path = path.Replace("{gameId}", ""+pathParams.gameId);
            var query = "";
            List<string> queryStringList = new List<string>();
    
            foreach (KeyValuePair<string, string> kv in queryParams)
            {
                queryStringList.Add(string.Format("{0}={1}", Uri.EscapeDataString(kv.Key), Uri.EscapeDataString(kv.Value)));
            }
            if(queryStringList.Count > 0)
            {
                query = "?"+string.Join("&", queryStringList.ToArray());
            }
                
            SeamMonobehavior.RunCoroutine(seamClient.get(path + query, sessionToken, 2, delegate(SeamResponse seamResponse) {
                GetJackpotStatusResult result = new GetJackpotStatusResult();
                result.SeamResponse = seamResponse;
                switch(seamResponse.ResponseCode) {
                    case SeamHttpStatusCodes.Ok:
                        result.JackpotStatusModel = seamResponse.Json.AutoDeserialize<JackpotStatusModel>();
                        if (callback != null) {
                            callback(result);
                        }
                    break;
                    default:
                        Debug.LogError("getJackpotStatus response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                    break;
                }
            }));
        }
        
        /// <summary>
        /// Keeps the session token; only the query parameters default to none.
        /// </summary>
        public void getJackpotStatus (GetJackpotStatusPathObject pathParams, string sessionToken, Action<GetJackpotStatusResult> callback = null)
        {
            getJackpotStatus(pathParams, sessionToken, new Dictionary<string, string>(), callback);
        }
        
        
        
        
        /// <summary>
        /// Claims a tier's jackpot for a game by posting jackpotSpinModel as JSON with the caller's
        /// sessionToken. Both path values are required and checked in order, so a null gameId
        /// returns before tier is looked at. Either failure logs an error and never calls back. On
        /// SeamHttpStatusCodes.Ok the body becomes a JackpotClaimModel.
        /// </summary>
        public void postJackpotClaim (JackpotSpinModel jackpotSpinModel, PostJackpotClaimPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<PostJackpotClaimResult> callback = null)
        {
            var path = "/jackpots/v1/claim/{gameId}/{tier}";
            if(pathParams.gameId == null)
            {
                Debug.LogError("postJackpotClaim response failed: gameId request path param is required");
                return;
            }
            path = path.Replace("{gameId}", ""+pathParams.gameId);
            if(pathParams.tier == null)
            {
                Debug.LogError("postJackpotClaim response failed: tier request path param is required");
                return;
            }
            // For example gameId "g1" and tier "gold" give /jackpots/v1/claim/g1/gold; neither
            // value is URI-escaped.
            path = path.Replace("{tier}", ""+pathParams.tier);
            var query = "";
            List<string> queryStringList = new List<string>();
    
            foreach (KeyValuePair<string, string> kv in queryParams)
            {
                queryStringList.Add(string.Format("{0}={1}", Uri.EscapeDataString(kv.Key), Uri.EscapeDataString(kv.Value)));
            }
            if(queryStringList.Count > 0)
            {
                query = "?"+string.Join("&", queryStringList.ToArray());
            }
                
            // The request body is the serialized jackpotSpinModel, while the response is read as a
            // different type, JackpotClaimModel.
            SeamMonobehavior.RunCoroutine(seamClient.post(path + query, jackpotSpinModel.Serialize().ToString(), "application/json", sessionToken, 2, delegate(SeamResponse seamResponse) {
                PostJackpotClaimResult result = new PostJackpotClaimResult();
                result.SeamResponse = seamResponse;
                switch(seamResponse.ResponseCode) {
                    case SeamHttpStatusCodes.Ok:
                        result.JackpotClaimModel = seamResponse.Json.AutoDeserialize<JackpotClaimModel>();
                        if (callback != null) {
                            callback(result);
                        }
                    break;
                    default:
                        Debug.LogError("postJackpotClaim response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                    break;
                }
            }));
        }
        
        /// <summary>
        /// Same claim with no query string; the session token is still required.
        /// </summary>
        public void postJackpotClaim (JackpotSpinModel jackpotSpinModel, PostJackpotClaimPathObject pathParams, string sessionToken, Action<PostJackpotClaimResult> callback = null)
        {
            postJackpotClaim(jackpotSpinModel, pathParams, sessionToken, new Dictionary<string, string>(), callback);
        }
        
        
        
        
        /// <summary>
        /// Posts jackpotFeedRateModel as JSON to the feed-rate update route without a session
        /// token. As in deleteJackpotDelete, the handler has only a default branch, so every
        /// response reaches the callback unparsed and unlogged. PostJackpotFeedRateResult exposes
        /// only the inherited SeamResponse for judging success.
        /// </summary>
        public void postJackpotFeedRate (JackpotFeedRateModel jackpotFeedRateModel, Dictionary<string, string> queryParams, Action<PostJackpotFeedRateResult> callback = null)
        {
            var path = "/jackpots/v1/feedrate/update";
            var query = "";
            List<string> queryStringList = new List<string>();
    
            foreach (KeyValuePair<string, string> kv in queryParams)
            {
                queryStringList.Add(string.Format("{0}={1}", Uri.EscapeDataString(kv.Key), Uri.EscapeDataString(kv.Value)));
            }
            if(queryStringList.Count > 0)
            {
                query = "?"+string.Join("&", queryStringList.ToArray());
            }
                
            SeamMonobehavior.RunCoroutine(seamClient.post(path + query, jackpotFeedRateModel.Serialize().ToString(), "application/json", 3, delegate(SeamResponse seamResponse) {
                PostJackpotFeedRateResult result = new PostJackpotFeedRateResult();
                result.SeamResponse = seamResponse;
                switch(seamResponse.ResponseCode) {
                    default:
                        if (callback != null) {
                            callback(result);
                        }
                    break;
                }
            }));
        }
        
        /// <summary>
        /// Same call with an empty query dictionary.
        /// </summary>
        public void postJackpotFeedRate (JackpotFeedRateModel jackpotFeedRateModel, Action<PostJackpotFeedRateResult> callback = null)
        {
            postJackpotFeedRate(jackpotFeedRateModel, new Dictionary<string, string>(), callback);
        }
    }
}
