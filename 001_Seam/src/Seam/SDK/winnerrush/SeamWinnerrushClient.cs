/*
 * Turns typed method calls into HTTP requests against the winner rush endpoints and turns the
 * responses back into result objects. Each full overload fills any {name} placeholder,
 * percent-escapes the query pairs, and passes the path, an optional JSON body and an optional
 * session token to Core.SeamRequest. SeamMonobehavior runs that request as a coroutine, so every
 * method returns before a response exists. Only some endpoints parse a model on their success
 * code; the rest hand back the raw SeamResponse whatever the status. The shorter overloads only
 * add an empty query dictionary.
 */
using System.Collections.Generic;
using Seam.SDK.Core;

namespace Seam.SDK.winnerrush {
/// <summary>
/// Wraps the winners rush endpoints. Each call builds a path and query string, starts the request as a
/// coroutine, then hands a freshly built result to the optional callback; on failure its model is left null.
/// </summary>
public class SeamWinnerrushClient : SeamWinnerrush {
    
    /// <summary>
    /// Every request in this class is built against this core client; the constructor stores
    /// whatever it is given, null included, without a check.
    /// </summary>
    private Core.SeamClient seamClient;
    
    public SeamWinnerrushClient(Core.SeamClient seamClient) {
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
    /// <summary>Returns builder for SeamWinnerrushClient.</summary>
    public static SeamWinnerrushClientBuilder Builder() {
        // Returns a new builder on each call; nothing here ties it to an existing client instance.
        return new SeamWinnerrushClientBuilder();
    }
    /// <summary>Creates a competition configuration.</summary>
    public void createWinnerRushConf(Model.WinnerRushV1ConfModel winnerRushV1ConfModel, Dictionary<string, string> queryParams, System.Action<Result.CreateWinnerRushConfResult>callback = null) {
        // Fixed path with no placeholders, so unlike the read, update and delete calls there is
        // nothing to validate before the query is built.
        string path = "/winnerrush/v1/conf/create";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        // Each key and value is percent-escaped with Uri.EscapeDataString, e.g. key "a b" and
        // value "x&y" become "a%20b=x%26y"; a null dictionary or a null value throws here, before
        // any request starts.
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        // The "?" is added only when at least one pair exists, so an empty dictionary leaves the
        // bare path, while two pairs give a string such as "?skip=0&limit=10".
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // The model is serialized to a JSON string now, at call time, and sent as the POST body
        // with no session token; the lambda runs later, once the coroutine has a response.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.post(seamClient, path + queryString, Utils.Json.JsonHelpers.Serialize(winnerRushV1ConfModel).ToString(), "application/json", 3, (Core.SeamResponse seamResponse) => {
            // A new result is built for each response, so a callback never sees values left over
            // from an earlier call.
            Result.CreateWinnerRushConfResult parsedResult = new Result.CreateWinnerRushConfResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                // Only the literal 201 counts as success for creation; any other code, 200
                // included, falls to the default branch and leaves the model null.
                case 201: {
                    // The parsed model is set before the callback runs, so the callback can read
                    // it directly from the result.
                    parsedResult.WinnerRushV1ConfModel = Utils.Json.JsonHelpers.AutoDeserialize<Model.WinnerRushV1ConfModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    // Failures are logged with the code and raw body, and the callback still runs,
                    // so callers tell success from failure by the null model or by
                    // SeamResponse.ResponseCode.
                    UnityEngine.Debug.LogError("createWinnerRushConf response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See createWinnerRushConf(Model.WinnerRushV1ConfModel winnerRushV1ConfModel, Dictionary<string, string> queryParams, System.Action<Result.CreateWinnerRushConfResult>callback = null) </summary>
    public void createWinnerRushConf(Model.WinnerRushV1ConfModel winnerRushV1ConfModel, System.Action<Result.CreateWinnerRushConfResult>callback = null) {
        // Same request with no query parameters; the new empty dictionary keeps the query loop
        // from seeing null.
        createWinnerRushConf(winnerRushV1ConfModel, new Dictionary<string, string>(), callback);
    }
    /// <summary>Reads the configuration with the given name.</summary>
    public void getWinnerRushConf(Path.GetWinnerRushConfPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.GetWinnerRushConfResult>callback = null) {
        string path = "/winnerrush/v1/conf/read/{name}";
        // A missing name stops the call here: nothing is sent and the callback is never invoked,
        // so a caller waiting on it gets no answer. A null pathParams itself throws on this
        // access.
        if (pathParams.name == null) {
            UnityEngine.Debug.LogError("getWinnerRushConf response failed: name request path param is required");
            return;
        }
        // The name is substituted as given; only query keys and values go through escaping.
        // Example: name "daily" gives "/winnerrush/v1/conf/read/daily".
        path = path.Replace("{name}", pathParams.name);
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // GET with no body and no session token; the session token calls pass 2 where these pass
        // 3.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.get(seamClient, path + queryString, 3, (Core.SeamResponse seamResponse) => {
            Result.GetWinnerRushConfResult parsedResult = new Result.GetWinnerRushConfResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                // Success here is SeamHttpStatusCodes.Ok rather than a literal code; every other
                // status goes to the logging branch.
                case SeamHttpStatusCodes.Ok: {
                    parsedResult.WinnerRushV1ConfModel = Utils.Json.JsonHelpers.AutoDeserialize<Model.WinnerRushV1ConfModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    // As in creation, the callback runs on failure too, with only SeamResponse
                    // filled and the model left null.
                    UnityEngine.Debug.LogError("getWinnerRushConf response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See getWinnerRushConf(Path.GetWinnerRushConfPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.GetWinnerRushConfResult>callback = null) </summary>
    public void getWinnerRushConf(Path.GetWinnerRushConfPathObject pathParams, System.Action<Result.GetWinnerRushConfResult>callback = null) {
        // Passes an empty dictionary, so no query string is appended to the read path.
        getWinnerRushConf(pathParams, new Dictionary<string, string>(), callback);
    }
    /// <summary>The configuration the game shows: tier limits and the rewards a rush starts with.</summary>
    public void getWinnerRushClientConf(string sessionToken, Dictionary<string, string> queryParams, System.Action<Result.GetWinnerRushClientConfResult>callback = null) {
        // Fixed path with no name; this read is tied to the caller's session token instead of to a
        // configuration name.
        string path = "/winnerrush/v1/conf/client";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // The session token is handed to SeamRequest.get alongside the path; this is one of the
        // calls that pass 2 instead of 3.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.get(seamClient, path + queryString, sessionToken, 2, (Core.SeamResponse seamResponse) => {
            Result.GetWinnerRushClientConfResult parsedResult = new Result.GetWinnerRushClientConfResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                case SeamHttpStatusCodes.Ok: {
                    // Parses into the client-side model, not WinnerRushV1ConfModel, so the two
                    // read calls fill different result properties.
                    parsedResult.WinnerRushV1ClientConfModel = Utils.Json.JsonHelpers.AutoDeserialize<Model.WinnerRushV1ClientConfModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    UnityEngine.Debug.LogError("getWinnerRushClientConf response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See getWinnerRushClientConf(string sessionToken, Dictionary<string, string> queryParams, System.Action<Result.GetWinnerRushClientConfResult>callback = null) </summary>
    public void getWinnerRushClientConf(string sessionToken, System.Action<Result.GetWinnerRushClientConfResult>callback = null) {
        getWinnerRushClientConf(sessionToken, new Dictionary<string, string>(), callback);
    }
    /// <summary>Updates the configuration with the given name.</summary>
    public void updateWinnerRushConf(Model.WinnerRushV1ConfModel winnerRushV1ConfModel, Path.UpdateWinnerRushConfPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.UpdateWinnerRushConfResult>callback = null) {
        // Update names its target in the path and carries the new contents in the body; both the
        // name and the model are needed.
        string path = "/winnerrush/v1/conf/update/{name}";
        // Same guard as the read: without a name there is no request and no callback.
        if (pathParams.name == null) {
            UnityEngine.Debug.LogError("updateWinnerRushConf response failed: name request path param is required");
            return;
        }
        path = path.Replace("{name}", pathParams.name);
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // PUT rather than POST; the body is serialized from the model exactly as in creation.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.put(seamClient, path + queryString, Utils.Json.JsonHelpers.Serialize(winnerRushV1ConfModel).ToString(), "application/json", 3, (Core.SeamResponse seamResponse) => {
            Result.UpdateWinnerRushConfResult parsedResult = new Result.UpdateWinnerRushConfResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                // Unlike creation, success here is Ok, and the returned configuration is parsed
                // into the result.
                case SeamHttpStatusCodes.Ok: {
                    parsedResult.WinnerRushV1ConfModel = Utils.Json.JsonHelpers.AutoDeserialize<Model.WinnerRushV1ConfModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    UnityEngine.Debug.LogError("updateWinnerRushConf response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See updateWinnerRushConf(Model.WinnerRushV1ConfModel winnerRushV1ConfModel, Path.UpdateWinnerRushConfPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.UpdateWinnerRushConfResult>callback = null) </summary>
    public void updateWinnerRushConf(Model.WinnerRushV1ConfModel winnerRushV1ConfModel, Path.UpdateWinnerRushConfPathObject pathParams, System.Action<Result.UpdateWinnerRushConfResult>callback = null) {
        updateWinnerRushConf(winnerRushV1ConfModel, pathParams, new Dictionary<string, string>(), callback);
    }
    /// <summary>Deletes the configuration with the given name.</summary>
    public void deleteWinnerRushConf(Path.DeleteWinnerRushConfPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.DeleteWinnerRushConfResult>callback = null) {
        // Delete path with the same {name} placeholder and the same guard as read and update.
        string path = "/winnerrush/v1/conf/delete/{name}";
        if (pathParams.name == null) {
            UnityEngine.Debug.LogError("deleteWinnerRushConf response failed: name request path param is required");
            return;
        }
        path = path.Replace("{name}", pathParams.name);
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // DELETE with no body; the handler below never parses or logs anything.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.delete(seamClient, path + queryString, 3, (Core.SeamResponse seamResponse) => {
            Result.DeleteWinnerRushConfResult parsedResult = new Result.DeleteWinnerRushConfResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                // This is the only branch: every status, success or failure, reaches the callback
                // with just SeamResponse set and no error logged, so callers must check
                // ResponseCode themselves.
                default: {
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See deleteWinnerRushConf(Path.DeleteWinnerRushConfPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.DeleteWinnerRushConfResult>callback = null) </summary>
    public void deleteWinnerRushConf(Path.DeleteWinnerRushConfPathObject pathParams, System.Action<Result.DeleteWinnerRushConfResult>callback = null) {
        deleteWinnerRushConf(pathParams, new Dictionary<string, string>(), callback);
    }
    /// <summary>Searches the configurations.</summary>
    public void searchWinnerRushConf(Dictionary<string, string> queryParams, System.Action<Result.SearchWinnerRushConfResult>callback = null) {
        // Search exists only in this form; pass an empty dictionary to search without filters,
        // since a null one throws in the loop below.
        string path = "/winnerrush/v1/conf/search";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // The response is never turned into a model; callers read any search result from
        // SeamResponse.Json.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.get(seamClient, path + queryString, 3, (Core.SeamResponse seamResponse) => {
            Result.SearchWinnerRushConfResult parsedResult = new Result.SearchWinnerRushConfResult();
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
    /// <summary>Adds a score to the user's total in the current rush.</summary>
    public void addUserScore(Model.WinnerRushV1UserScoreModel winnerRushV1UserScoreModel, string sessionToken, Dictionary<string, string> queryParams, System.Action<Result.AddUserScoreResult>callback = null) {
        // Same path as the token-free overload below; the two differ only in passing the session
        // token with 2, or no token with 3.
        string path = "/winnerrush/v1/ranks/user";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // The score model is sent as the JSON body together with the session token.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.post(seamClient, path + queryString, Utils.Json.JsonHelpers.Serialize(winnerRushV1UserScoreModel).ToString(), "application/json", sessionToken, 2, (Core.SeamResponse seamResponse) => {
            Result.AddUserScoreResult parsedResult = new Result.AddUserScoreResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                // There is no success branch: the result carries only SeamResponse, and failures
                // are not logged.
                default: {
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See addUserScore(Model.WinnerRushV1UserScoreModel winnerRushV1UserScoreModel, string sessionToken, Dictionary<string, string> queryParams, System.Action<Result.AddUserScoreResult>callback = null) </summary>
    public void addUserScore(Model.WinnerRushV1UserScoreModel winnerRushV1UserScoreModel, string sessionToken, System.Action<Result.AddUserScoreResult>callback = null) {
        // Token overload without query parameters; an empty dictionary yields the bare path.
        addUserScore(winnerRushV1UserScoreModel, sessionToken, new Dictionary<string, string>(), callback);
    }
    /// <summary>Adds a score without a session token.</summary>
    public void addUserScore(Model.WinnerRushV1UserScoreModel winnerRushV1UserScoreModel, Dictionary<string, string> queryParams, System.Action<Result.AddUserScoreResult>callback = null) {
        string path = "/winnerrush/v1/ranks/user";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // POST without a session token; otherwise it is built exactly like the token version
        // above.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.post(seamClient, path + queryString, Utils.Json.JsonHelpers.Serialize(winnerRushV1UserScoreModel).ToString(), "application/json", 3, (Core.SeamResponse seamResponse) => {
            Result.AddUserScoreResult parsedResult = new Result.AddUserScoreResult();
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
    /// <summary> See addUserScore(Model.WinnerRushV1UserScoreModel winnerRushV1UserScoreModel, Dictionary<string, string> queryParams, System.Action<Result.AddUserScoreResult>callback = null) </summary>
    public void addUserScore(Model.WinnerRushV1UserScoreModel winnerRushV1UserScoreModel, System.Action<Result.AddUserScoreResult>callback = null) {
        // A call written as addUserScore(model, null) does not compile, because null fits the
        // string, dictionary and callback overloads equally; cast the argument to choose one.
        addUserScore(winnerRushV1UserScoreModel, new Dictionary<string, string>(), callback);
    }
    /// <summary>Starts a simulated rush for the given user.</summary>
    public void startSimulation(Model.WinnerRushV1UserScoreModel winnerRushV1UserScoreModel, Dictionary<string, string> queryParams, System.Action<Result.StartSimulationResult>callback = null) {
        // Takes the same user score model as addUserScore and sends it to the simulation start
        // path instead.
        string path = "/winnerrush/v1/simulation/start";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // No session token and no parsing; the outcome exists only in SeamResponse.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.post(seamClient, path + queryString, Utils.Json.JsonHelpers.Serialize(winnerRushV1UserScoreModel).ToString(), "application/json", 3, (Core.SeamResponse seamResponse) => {
            Result.StartSimulationResult parsedResult = new Result.StartSimulationResult();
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
    /// <summary> See startSimulation(Model.WinnerRushV1UserScoreModel winnerRushV1UserScoreModel, Dictionary<string, string> queryParams, System.Action<Result.StartSimulationResult>callback = null) </summary>
    public void startSimulation(Model.WinnerRushV1UserScoreModel winnerRushV1UserScoreModel, System.Action<Result.StartSimulationResult>callback = null) {
        startSimulation(winnerRushV1UserScoreModel, new Dictionary<string, string>(), callback);
    }
    /// <summary>Runs the test execution handler, which ends a simulation.</summary>
    public void testExecutionHandler(Dictionary<string, string> queryParams, System.Action<Result.TestExecutionHandlerResult>callback = null) {
        // GET with no body or token; like the simulation start, its outcome is read from
        // SeamResponse alone.
        string path = "/winnerrush/v1/test/execution";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.get(seamClient, path + queryString, 3, (Core.SeamResponse seamResponse) => {
            Result.TestExecutionHandlerResult parsedResult = new Result.TestExecutionHandlerResult();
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
    /// <summary>The ranks of the asker's current rush, with its dates, tier and rewards.</summary>
    public void getRanks(string sessionToken, Dictionary<string, string> queryParams, System.Action<Result.GetRanksResult>callback = null) {
        // Ranks belong to the caller's rush, so this call needs the session token.
        string path = "/winnerrush/v1/ranks";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // The token is passed to SeamRequest.get with 2, as in the client configuration read.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.get(seamClient, path + queryString, sessionToken, 2, (Core.SeamResponse seamResponse) => {
            Result.GetRanksResult parsedResult = new Result.GetRanksResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                case SeamHttpStatusCodes.Ok: {
                    // On Ok the ranks model is parsed; on any other status it stays null and the
                    // failure is logged below.
                    parsedResult.WinnerRushV1RanksModel = Utils.Json.JsonHelpers.AutoDeserialize<Model.WinnerRushV1RanksModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    UnityEngine.Debug.LogError("getRanks response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See getRanks(string sessionToken, Dictionary<string, string> queryParams, System.Action<Result.GetRanksResult>callback = null) </summary>
    public void getRanks(string sessionToken, System.Action<Result.GetRanksResult>callback = null) {
        // Ranks without query parameters; the empty dictionary adds no query string.
        getRanks(sessionToken, new Dictionary<string, string>(), callback);
    }
}
}
