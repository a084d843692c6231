/*
 * Maps each ads endpoint to one method. The method builds a URL from a fixed path, an optional id
 * put into that path and escaped query pairs, starts the request on the coroutine runner and
 * returns at once. The reply arrives later in a lambda that builds a new typed result and always
 * attaches the raw SeamResponse. It fills the model only on the success code the method checks,
 * then calls the callback if one was given. Config calls and removeReward send no session token,
 * while the reward request, claim and deny calls do.
 */
using System.Collections.Generic;
using Seam.SDK.Core;

namespace Seam.SDK.ads {
/// <summary>
/// Wraps the ads endpoints. Each call builds a path and query string, starts the request as a
/// coroutine, then hands a freshly built result to the optional callback; on failure its model is left null.
/// </summary>
public class SeamAdsClient : SeamAds {
    
    /// <summary>
    /// Every request is started with this core client, which supplies the endpoint and credentials.
    /// It is passed in rather than built here, so its state, including OperateAsMaster, is whatever
    /// its holders have set.
    /// </summary>
    private Core.SeamClient seamClient;
    
    public SeamAdsClient(Core.SeamClient seamClient) {
        this.seamClient = seamClient;
    }
    
    /// <summary>
    /// Set-only. The flag is stored on the shared core client, so it also changes every other
    /// client built on that instance.
    /// </summary>
    public bool OperateAsMaster {
        set {
            seamClient.OperateAsMaster = value;
        }
    }
    /// <summary>Returns builder for SeamAdsClient.</summary>
    public static SeamAdsClientBuilder Builder() {
        return new SeamAdsClientBuilder();
    }
    /// <summary>Creates a new ads config.</summary>
    public void createAdsConfig(Model.AdsV1AdsConfig adsV1AdsConfig, Dictionary<string, string> queryParams, System.Action<Result.CreateAdsConfigResult>callback = null) {
        // Create has no path parameters; the config travels only in the JSON body.
        string path = "/ads/v1/config/create";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        // Each key and value goes through Uri.EscapeDataString, so spaces, '&' or '=' inside them
        // cannot split the query. A null value makes EscapeDataString throw, and a null dictionary
        // makes the loop throw, both before any request starts.
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        // An empty dictionary adds no "?" at all. The pairs a = "1" and b = "x y" become
        // "?a=1&b=x%20y", in the dictionary's enumeration order.
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // The config is serialized to JSON and sent as application/json. RunCoroutine only
        // schedules the request, so this method returns before any reply and the callback runs
        // later.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.post(seamClient, path + queryString, Utils.Json.JsonHelpers.Serialize(adsV1AdsConfig).ToString(), "application/json", 3, (Core.SeamResponse seamResponse) => {
            Result.CreateAdsConfigResult parsedResult = new Result.CreateAdsConfigResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                // Create counts only 201 as success, while read, get and update check
                // SeamHttpStatusCodes.Ok.
                case 201: {
                    // Only this branch deserializes the reply; every other code leaves
                    // AdsV1AdsConfig null on the result.
                    parsedResult.AdsV1AdsConfig = Utils.Json.JsonHelpers.AutoDeserialize<Model.AdsV1AdsConfig>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    // A failure is logged with the code and raw JSON, but the callback still runs
                    // with the same result type. Callers must therefore test the model or the
                    // response code rather than treat being called as success.
                    UnityEngine.Debug.LogError("createAdsConfig response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See createAdsConfig(Model.AdsV1AdsConfig adsV1AdsConfig, Dictionary<string, string> queryParams, System.Action<Result.CreateAdsConfigResult>callback = null) </summary>
    public void createAdsConfig(Model.AdsV1AdsConfig adsV1AdsConfig, System.Action<Result.CreateAdsConfigResult>callback = null) {
        // An empty dictionary makes the full overload add no query string at all.
        createAdsConfig(adsV1AdsConfig, new Dictionary<string, string>(), callback);
    }
    /// <summary>Reads an ads config.</summary>
    public void readAdsConfig(Path.ReadAdsConfigPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.ReadAdsConfigResult>callback = null) {
        string path = "/ads/v1/config/read/{id}";
        // A null id ends the call after a log line: no request is sent and the callback never
        // runs, so nothing comes back to the caller.
        if (pathParams.id == null) {
            UnityEngine.Debug.LogError("readAdsConfig response failed: id request path param is required");
            return;
        }
        // The id goes into the path exactly as given; only the query keys and values are escaped.
        path = path.Replace("{id}", pathParams.id);
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // Read is a GET with no body and no session token.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.get(seamClient, path + queryString, 3, (Core.SeamResponse seamResponse) => {
            Result.ReadAdsConfigResult parsedResult = new Result.ReadAdsConfigResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                // Only SeamHttpStatusCodes.Ok fills the model; on any other code the result
                // carries just the raw response.
                case SeamHttpStatusCodes.Ok: {
                    parsedResult.AdsV1AdsConfig = Utils.Json.JsonHelpers.AutoDeserialize<Model.AdsV1AdsConfig>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    UnityEngine.Debug.LogError("readAdsConfig response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See readAdsConfig(Path.ReadAdsConfigPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.ReadAdsConfigResult>callback = null) </summary>
    public void readAdsConfig(Path.ReadAdsConfigPathObject pathParams, System.Action<Result.ReadAdsConfigResult>callback = null) {
        // Same read with no query string.
        readAdsConfig(pathParams, new Dictionary<string, string>(), callback);
    }
    /// <summary>Gets the ads configuration for the game.</summary>
    public void getAdsConfiguration(Path.GetAdsConfigurationPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.GetAdsConfigurationResult>callback = null) {
        string path = "/ads/v1/configuration";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // Unlike the other config calls, this GET passes 1 rather than 3 as the third argument to
        // SeamRequest.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.get(seamClient, path + queryString, 1, (Core.SeamResponse seamResponse) => {
            Result.GetAdsConfigurationResult parsedResult = new Result.GetAdsConfigurationResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                case SeamHttpStatusCodes.Ok: {
                    // On success the model is filled exactly as in readAdsConfig, so both calls
                    // hand back the same config type.
                    parsedResult.AdsV1AdsConfig = Utils.Json.JsonHelpers.AutoDeserialize<Model.AdsV1AdsConfig>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    UnityEngine.Debug.LogError("getAdsConfiguration response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See getAdsConfiguration(Path.GetAdsConfigurationPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.GetAdsConfigurationResult>callback = null) </summary>
    public void getAdsConfiguration(Path.GetAdsConfigurationPathObject pathParams, System.Action<Result.GetAdsConfigurationResult>callback = null) {
        getAdsConfiguration(pathParams, new Dictionary<string, string>(), callback);
    }
    /// <summary>Updates an ads config.</summary>
    public void updateAdsConfig(Model.AdsV1AdsConfig adsV1AdsConfig, Path.UpdateAdsConfigPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.UpdateAdsConfigResult>callback = null) {
        // Update puts the id into the path and sends the whole config as a JSON body with PUT.
        string path = "/ads/v1/config/update/{id}";
        if (pathParams.id == null) {
            UnityEngine.Debug.LogError("updateAdsConfig response failed: id request path param is required");
            return;
        }
        path = path.Replace("{id}", pathParams.id);
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.put(seamClient, path + queryString, Utils.Json.JsonHelpers.Serialize(adsV1AdsConfig).ToString(), "application/json", 3, (Core.SeamResponse seamResponse) => {
            Result.UpdateAdsConfigResult parsedResult = new Result.UpdateAdsConfigResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                case SeamHttpStatusCodes.Ok: {
                    // What lands in the result is the config the server returns, not the one that
                    // was sent.
                    parsedResult.AdsV1AdsConfig = Utils.Json.JsonHelpers.AutoDeserialize<Model.AdsV1AdsConfig>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    UnityEngine.Debug.LogError("updateAdsConfig response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See updateAdsConfig(Model.AdsV1AdsConfig adsV1AdsConfig, Path.UpdateAdsConfigPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.UpdateAdsConfigResult>callback = null) </summary>
    public void updateAdsConfig(Model.AdsV1AdsConfig adsV1AdsConfig, Path.UpdateAdsConfigPathObject pathParams, System.Action<Result.UpdateAdsConfigResult>callback = null) {
        updateAdsConfig(adsV1AdsConfig, pathParams, new Dictionary<string, string>(), callback);
    }
    /// <summary>Searches the ads configs.</summary>
    public void searchAdsConfig(Dictionary<string, string> queryParams, System.Action<Result.SearchAdsConfigResult>callback = null) {
        // Search has no path parameters, so any filters go only in the query string.
        string path = "/ads/v1/config/search";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.get(seamClient, path + queryString, 3, (Core.SeamResponse seamResponse) => {
            Result.SearchAdsConfigResult parsedResult = new Result.SearchAdsConfigResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                // No code counts as success and nothing is logged or deserialized. Every reply
                // reaches the callback with only SeamResponse set, and the caller reads the raw
                // JSON itself.
                default: {
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary>Deletes an ads config.</summary>
    public void deleteAdsConfig(Path.DeleteAdsConfigPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.DeleteAdsConfigResult>callback = null) {
        // Delete sends DELETE with no body; the id check runs before the query is built, so a null
        // id skips both.
        string path = "/ads/v1/config/delete/{id}";
        if (pathParams.id == null) {
            UnityEngine.Debug.LogError("deleteAdsConfig response failed: id request path param is required");
            return;
        }
        path = path.Replace("{id}", pathParams.id);
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.delete(seamClient, path + queryString, 3, (Core.SeamResponse seamResponse) => {
            Result.DeleteAdsConfigResult parsedResult = new Result.DeleteAdsConfigResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                // As with search, every code goes to the callback without parsing or logging, and
                // success must be judged from SeamResponse.
                default: {
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See deleteAdsConfig(Path.DeleteAdsConfigPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.DeleteAdsConfigResult>callback = null) </summary>
    public void deleteAdsConfig(Path.DeleteAdsConfigPathObject pathParams, System.Action<Result.DeleteAdsConfigResult>callback = null) {
        deleteAdsConfig(pathParams, new Dictionary<string, string>(), callback);
    }
    /// <summary>Requests a reward id for the placement; the answer text is the id.</summary>
    public void requestRewardId(Path.RequestRewardIdPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, System.Action<Result.RequestRewardIdResult>callback = null) {
        // Reward calls are keyed by the id in the path and share one request shape, apart from
        // removeReward.
        string path = "/ads/v1/reward/request/{id}";
        if (pathParams.id == null) {
            UnityEngine.Debug.LogError("requestRewardId response failed: id request path param is required");
            return;
        }
        path = path.Replace("{id}", pathParams.id);
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // A POST with a null body and an empty content type, with the session token as the added
        // argument and 2 where the config calls pass 3.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.post(seamClient, path + queryString, null, "", sessionToken, 2, (Core.SeamResponse seamResponse) => {
            Result.RequestRewardIdResult parsedResult = new Result.RequestRewardIdResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                // Nothing is parsed, so the reward id has to be taken from the raw reply text in
                // SeamResponse by the caller.
                default: {
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See requestRewardId(Path.RequestRewardIdPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, System.Action<Result.RequestRewardIdResult>callback = null) </summary>
    public void requestRewardId(Path.RequestRewardIdPathObject pathParams, string sessionToken, System.Action<Result.RequestRewardIdResult>callback = null) {
        // Same request with no query string; the session token is still required.
        requestRewardId(pathParams, sessionToken, new Dictionary<string, string>(), callback);
    }
    /// <summary>Claims a reward id; the answer text is the amount credited.</summary>
    public void claimReward(Path.ClaimRewardPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, System.Action<Result.ClaimRewardResult>callback = null) {
        // Claim builds its request exactly like requestRewardId; only the path differs.
        string path = "/ads/v1/reward/claim/{id}";
        if (pathParams.id == null) {
            UnityEngine.Debug.LogError("claimReward response failed: id request path param is required");
            return;
        }
        path = path.Replace("{id}", pathParams.id);
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.post(seamClient, path + queryString, null, "", sessionToken, 2, (Core.SeamResponse seamResponse) => {
            Result.ClaimRewardResult parsedResult = new Result.ClaimRewardResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                // The credited amount stays in the raw reply, and no code is checked or logged, so
                // a failed claim also reaches the callback.
                default: {
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See claimReward(Path.ClaimRewardPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, System.Action<Result.ClaimRewardResult>callback = null) </summary>
    public void claimReward(Path.ClaimRewardPathObject pathParams, string sessionToken, System.Action<Result.ClaimRewardResult>callback = null) {
        claimReward(pathParams, sessionToken, new Dictionary<string, string>(), callback);
    }
    /// <summary>Removes a reward id.</summary>
    public void removeReward(Path.RemoveRewardPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.RemoveRewardResult>callback = null) {
        // Remove passes no session token, so the request carries only what the core client itself
        // supplies.
        string path = "/ads/v1/reward/remove/{id}";
        if (pathParams.id == null) {
            UnityEngine.Debug.LogError("removeReward response failed: id request path param is required");
            return;
        }
        path = path.Replace("{id}", pathParams.id);
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // Same DELETE form and third argument as deleteAdsConfig.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.delete(seamClient, path + queryString, 3, (Core.SeamResponse seamResponse) => {
            Result.RemoveRewardResult parsedResult = new Result.RemoveRewardResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                default: {
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See removeReward(Path.RemoveRewardPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.RemoveRewardResult>callback = null) </summary>
    public void removeReward(Path.RemoveRewardPathObject pathParams, System.Action<Result.RemoveRewardResult>callback = null) {
        removeReward(pathParams, new Dictionary<string, string>(), callback);
    }
    /// <summary>Marks a reward id as denied; the answer text is the amount (0).</summary>
    public void denyReward(Path.DenyRewardPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, System.Action<Result.DenyRewardResult>callback = null) {
        // Deny uses the same POST shape as request and claim: null body, empty content type,
        // session token, and 2.
        string path = "/ads/v1/reward/deny/{id}";
        if (pathParams.id == null) {
            UnityEngine.Debug.LogError("denyReward response failed: id request path param is required");
            return;
        }
        path = path.Replace("{id}", pathParams.id);
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.post(seamClient, path + queryString, null, "", sessionToken, 2, (Core.SeamResponse seamResponse) => {
            Result.DenyRewardResult parsedResult = new Result.DenyRewardResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                // Every code goes to the callback unparsed, and the amount must be read from the
                // raw reply.
                default: {
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See denyReward(Path.DenyRewardPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, System.Action<Result.DenyRewardResult>callback = null) </summary>
    public void denyReward(Path.DenyRewardPathObject pathParams, string sessionToken, System.Action<Result.DenyRewardResult>callback = null) {
        // Same deny call with an empty query dictionary, so no "?" is added.
        denyReward(pathParams, sessionToken, new Dictionary<string, string>(), callback);
    }
}
}
