/*
 * Exposes the progression service's HTTP routes as callback-style methods that all share one
 * SeamClient. Each full overload does the same steps. It substitutes required path parameters into
 * a route template, percent-escapes and joins the query parameters, and serializes any body to
 * JSON. It then hands a request coroutine to SeamMonobehavior.RunCoroutine, so the method returns
 * before the response exists. The response lambda builds a per-operation result holding the raw
 * SeamResponse, deserializes a model only for the one expected success status, and invokes the
 * optional callback on every path that reaches it. Shorter overloads supply an empty query
 * dictionary. Overloads that take a sessionToken pass it with the numeric argument 2; the others
 * pass 3.
 */
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;
using Seam.SDK.progression.Model;
using Seam.SDK.progression.Result;
using Seam.SDK.progression.Path;

using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Networking;

namespace Seam.SDK.progression {
    /// <summary>
    /// Keeps no state besides the SeamClient given to the constructor, which every request reads.
    /// Build it through Builder, or pass an already initialized client.
    /// </summary>
    public class SeamProgressionClient : SeamProgression {
        /// <summary>
        /// Set only in the constructor and passed as the first argument of every SeamRequest call,
        /// so all operations on this instance use its settings.
        /// </summary>
        private SeamClient seamClient { get; set; }
        public SeamProgressionClient(SeamClient seamClient) {
            this.seamClient = seamClient;
        }
        /// <summary>
        /// Write-only: it forwards the flag to the shared SeamClient, so it affects every later
        /// request made through that client, not only the next call. It cannot be read back here.
        /// </summary>
        public bool OperateAsMaster {
            set {
                this.seamClient.OperateAsMaster = value;
            }
        }
        /// <summary>
        /// Entry point for construction; the returned builder carries its own preset connection
        /// values.
        /// </summary>
        public static SeamProgressionClientBuilder Builder() {
            return new SeamProgressionClientBuilder();
        }
        /// <summary>
        /// POSTs the level model as JSON to the level route for one id and position, and reports
        /// back only through the callback once the coroutine finishes. If either path parameter is
        /// null, the error is logged and the method returns without sending anything and without
        /// invoking the callback. Callers that wait on the callback must check these arguments
        /// themselves.
        /// </summary>
        public void updateProgressionLevel(ProgressionV1LevelModel progressionV1LevelModel, UpdateProgressionLevelPathObject pathParams, Dictionary<string, string> queryParams, Action<UpdateProgressionLevelResult> callback = null) {
            // Placeholders are filled below by plain string replacement; each occurs once in the
            // template.
            string path = "/progression/v1/progression/level/for/{id}/on/{pos}";
            // The id check runs before the pos check, so when both are missing only the id error
            // is logged.
            if(null == pathParams.id) {
                Debug.LogError("updateProgressionLevel response failed: id request path param is required");
                return;
            } else {
                // The value is inserted verbatim and is not escaped the way query parameters are.
                path = path.Replace("{id}", pathParams.id);
            }
            if(null == pathParams.pos) {
                Debug.LogError("updateProgressionLevel response failed: pos request path param is required");
                return;
            } else {
                // Example: id "abc" and pos "2" give
                // /progression/v1/progression/level/for/abc/on/2.
                path = path.Replace("{pos}", pathParams.pos);
            }
            
                // queryParams must not be null, or the foreach throws. An empty dictionary leaves
                // queryString empty, so no "?" is appended.
                string queryString = "";
                List<string> queryStrings = new List<string>();
                foreach(KeyValuePair<string, string> entry in queryParams) {
                    // Key and value are both percent-escaped with Uri.EscapeDataString, which
                    // throws on a null value. Example: entries q="a b" and limit="10" become
                    // q=a%20b and limit=10.
                    queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(entry.Key), Uri.EscapeDataString(entry.Value)));
                }
                if(queryStrings.Count > 0) {
                    // Pairs are joined with & in the dictionary's enumeration order; for the
                    // example this yields ?q=a%20b&limit=10.
                    queryString = "?" + string.Join("&", queryStrings.ToArray());
                }
                // The coroutine is started, not awaited, so control returns to the caller at once
                // and the lambda runs later when the response is available. The body is the
                // model's JSON string sent as application/json, with the numeric argument 3 that
                // every token-less operation passes.
                SeamMonobehavior.RunCoroutine(SeamRequest.post(this.seamClient, path + queryString, JsonHelpers.Serialize<ProgressionV1LevelModel>(progressionV1LevelModel).ToString(), "application/json", 3, (SeamResponse seamResponse) => {
                UpdateProgressionLevelResult updateProgressionLevelResult = new UpdateProgressionLevelResult();
                // The raw response is attached before any status check, so even failure callbacks
                // carry the response code and JSON.
                updateProgressionLevelResult.SeamResponse = seamResponse;
                //universal results
                long responseCode = seamResponse.ResponseCode;
                // Only a default branch exists, so every status, success or not, reaches the
                // callback and nothing is logged. Callers must inspect SeamResponse.ResponseCode
                // themselves.
                switch (responseCode) {
                    default:
                        if (null != callback) {
                            callback(updateProgressionLevelResult);
                        }
                        break;
                }
                return;
            }));
        }
        /// <summary>
        /// Sends no query parameters by supplying an empty dictionary to the full overload.
        /// </summary>
        public void updateProgressionLevel(ProgressionV1LevelModel progressionV1LevelModel, UpdateProgressionLevelPathObject pathParams, Action<UpdateProgressionLevelResult> callback = null) {
            this.updateProgressionLevel(progressionV1LevelModel, pathParams, new Dictionary<string, string>(), callback);
        }
        /// <summary>
        /// PUTs a ProgressionV1LevelsModel as JSON to the append route for one id. The flow matches
        /// updateProgressionLevel: a null id logs and returns without a callback, and every reply
        /// goes to the callback without deserialization.
        /// </summary>
        public void pushProgressionLevel(ProgressionV1LevelsModel progressionV1LevelsModel, PushProgressionLevelPathObject pathParams, Dictionary<string, string> queryParams, Action<PushProgressionLevelResult> callback = null) {
            // The trailing slash stays after substitution; for example, id "abc" gives
            // /progression/v1/progression/level/for/abc/append/.
            string path = "/progression/v1/progression/level/for/{id}/append/";
            if(null == pathParams.id) {
                Debug.LogError("pushProgressionLevel response failed: id request path param is required");
                return;
            } else {
                path = path.Replace("{id}", pathParams.id);
            }
            
                string queryString = "";
                List<string> queryStrings = new List<string>();
                foreach(KeyValuePair<string, string> entry in queryParams) {
                    queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(entry.Key), Uri.EscapeDataString(entry.Value)));
                }
                if(queryStrings.Count > 0) {
                    queryString = "?" + string.Join("&", queryStrings.ToArray());
                }
                // Uses PUT rather than POST. The body, content type and numeric argument 3 are the
                // same as in the other token-less writes.
                SeamMonobehavior.RunCoroutine(SeamRequest.put(this.seamClient, path + queryString, JsonHelpers.Serialize<ProgressionV1LevelsModel>(progressionV1LevelsModel).ToString(), "application/json", 3, (SeamResponse seamResponse) => {
                PushProgressionLevelResult pushProgressionLevelResult = new PushProgressionLevelResult();
                pushProgressionLevelResult.SeamResponse = seamResponse;
                //universal results
                long responseCode = seamResponse.ResponseCode;
                // There is no status-specific branch, so the result's only data is its
                // SeamResponse.
                switch (responseCode) {
                    default:
                        if (null != callback) {
                            callback(pushProgressionLevelResult);
                        }
                        break;
                }
                return;
            }));
        }
        /// <summary>
        /// Delegates with an empty query dictionary.
        /// </summary>
        public void pushProgressionLevel(ProgressionV1LevelsModel progressionV1LevelsModel, PushProgressionLevelPathObject pathParams, Action<PushProgressionLevelResult> callback = null) {
            this.pushProgressionLevel(progressionV1LevelsModel, pathParams, new Dictionary<string, string>(), callback);
        }
        /// <summary>
        /// GETs the level search route. The route has no path parameters, so filters come only from
        /// queryParams and the call never returns early. With an empty dictionary the bare search
        /// route is requested.
        /// </summary>
        public void searchProgressionLevel(Dictionary<string, string> queryParams, Action<SearchProgressionLevelResult> callback = null) {
            string path = "/progression/v1/progression/level/search";
            
                string queryString = "";
                List<string> queryStrings = new List<string>();
                foreach(KeyValuePair<string, string> entry in queryParams) {
                    queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(entry.Key), Uri.EscapeDataString(entry.Value)));
                }
                if(queryStrings.Count > 0) {
                    queryString = "?" + string.Join("&", queryStrings.ToArray());
                }
                // A GET carries no body, so only the path with its query string and the numeric
                // argument 3 are passed.
                SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, path + queryString, 3, (SeamResponse seamResponse) => {
                SearchProgressionLevelResult searchProgressionLevelResult = new SearchProgressionLevelResult();
                searchProgressionLevelResult.SeamResponse = seamResponse;
                long responseCode = seamResponse.ResponseCode;
                switch (responseCode) {
                    // Only the Ok status triggers deserialization into
                    // ProgressionV1LevelSearchModel; every other code, including other 2xx codes,
                    // falls to default.
                    case SeamHttpStatusCodes.Ok:
                        searchProgressionLevelResult.ProgressionV1LevelSearchModel = JsonHelpers.AutoDeserialize<ProgressionV1LevelSearchModel>(seamResponse.Json);
                        if (null != callback) {
                            callback(searchProgressionLevelResult);
                        }
                        break;
                    default:
                        // The log joins the code and raw JSON; a 404 with body {} logs
                        // "searchProgressionLevel response failed: (404)  {}".
                        Debug.LogError("searchProgressionLevel response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        // The callback still runs on failure, with ProgressionV1LevelSearchModel
                        // left unset, so check it or the response code before use.
                        if (null != callback) {
                            callback(searchProgressionLevelResult);
                        }
                        break;
                }
                return;
            }));
        }
        /// <summary>
        /// POSTs a new progression type as JSON and, on status 201, returns the model deserialized
        /// from the reply. There are no path parameters, so every call reaches the network.
        /// </summary>
        public void createProgressionType(ProgressionV1Model progressionV1Model, Dictionary<string, string> queryParams, Action<CreateProgressionTypeResult> callback = null) {
            string path = "/progression/v1/progression/";
            
                string queryString = "";
                List<string> queryStrings = new List<string>();
                foreach(KeyValuePair<string, string> entry in queryParams) {
                    queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(entry.Key), Uri.EscapeDataString(entry.Value)));
                }
                if(queryStrings.Count > 0) {
                    queryString = "?" + string.Join("&", queryStrings.ToArray());
                }
                SeamMonobehavior.RunCoroutine(SeamRequest.post(this.seamClient, path + queryString, JsonHelpers.Serialize<ProgressionV1Model>(progressionV1Model).ToString(), "application/json", 3, (SeamResponse seamResponse) => {
                CreateProgressionTypeResult createProgressionTypeResult = new CreateProgressionTypeResult();
                createProgressionTypeResult.SeamResponse = seamResponse;
                long responseCode = seamResponse.ResponseCode;
                switch (responseCode) {
                    // Success is matched against the literal 201, not SeamHttpStatusCodes.Ok. A
                    // 200 reply therefore takes the default branch, is logged, and leaves
                    // ProgressionV1Model unset.
                    case 201:
                        createProgressionTypeResult.ProgressionV1Model = JsonHelpers.AutoDeserialize<ProgressionV1Model>(seamResponse.Json);
                        if (null != callback) {
                            callback(createProgressionTypeResult);
                        }
                        break;
                    default:
                        Debug.LogError("createProgressionType response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (null != callback) {
                            callback(createProgressionTypeResult);
                        }
                        break;
                }
                return;
            }));
        }
        /// <summary>
        /// Delegates with an empty query dictionary.
        /// </summary>
        public void createProgressionType(ProgressionV1Model progressionV1Model, Action<CreateProgressionTypeResult> callback = null) {
            this.createProgressionType(progressionV1Model, new Dictionary<string, string>(), callback);
        }
        /// <summary>
        /// Reads one progression type by id for a session. The token goes to SeamRequest.get
        /// together with the numeric argument 2 instead of 3. A null id logs and returns with no
        /// request and no callback.
        /// </summary>
        public void getProgressionType(GetProgressionTypePathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetProgressionTypeResult> callback = null) {
            string path = "/progression/v1/progression/read/{id}";
            if(null == pathParams.id) {
                Debug.LogError("getProgressionType response failed: id request path param is required");
                return;
            } else {
                // Example: id "t1" gives /progression/v1/progression/read/t1.
                path = path.Replace("{id}", pathParams.id);
            }
            
                string queryString = "";
                List<string> queryStrings = new List<string>();
                foreach(KeyValuePair<string, string> entry in queryParams) {
                    queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(entry.Key), Uri.EscapeDataString(entry.Value)));
                }
                if(queryStrings.Count > 0) {
                    queryString = "?" + string.Join("&", queryStrings.ToArray());
                }
                // The token is passed between the path and the numeric argument, the same position
                // used by the other session GET in this class.
                SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, path + queryString, sessionToken, 2, (SeamResponse seamResponse) => {
                GetProgressionTypeResult getProgressionTypeResult = new GetProgressionTypeResult();
                getProgressionTypeResult.SeamResponse = seamResponse;
                long responseCode = seamResponse.ResponseCode;
                switch (responseCode) {
                    case SeamHttpStatusCodes.Ok:
                        // Only an Ok reply fills ProgressionV1Model; on failure the reply is
                        // logged and the callback gets the result with the model unset.
                        getProgressionTypeResult.ProgressionV1Model = JsonHelpers.AutoDeserialize<ProgressionV1Model>(seamResponse.Json);
                        if (null != callback) {
                            callback(getProgressionTypeResult);
                        }
                        break;
                    default:
                        Debug.LogError("getProgressionType response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (null != callback) {
                            callback(getProgressionTypeResult);
                        }
                        break;
                }
                return;
            }));
        }
        /// <summary>
        /// Uses the same route, id check and Ok deserialization as the session overload, but sends
        /// no token and uses the numeric argument 3.
        /// </summary>
        public void getProgressionType(GetProgressionTypePathObject pathParams, Dictionary<string, string> queryParams, Action<GetProgressionTypeResult> callback = null) {
            string path = "/progression/v1/progression/read/{id}";
            if(null == pathParams.id) {
                Debug.LogError("getProgressionType response failed: id request path param is required");
                return;
            } else {
                path = path.Replace("{id}", pathParams.id);
            }
            
                string queryString = "";
                List<string> queryStrings = new List<string>();
                foreach(KeyValuePair<string, string> entry in queryParams) {
                    queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(entry.Key), Uri.EscapeDataString(entry.Value)));
                }
                if(queryStrings.Count > 0) {
                    queryString = "?" + string.Join("&", queryStrings.ToArray());
                }
                SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, path + queryString, 3, (SeamResponse seamResponse) => {
                GetProgressionTypeResult getProgressionTypeResult = new GetProgressionTypeResult();
                getProgressionTypeResult.SeamResponse = seamResponse;
                long responseCode = seamResponse.ResponseCode;
                switch (responseCode) {
                    case SeamHttpStatusCodes.Ok:
                        getProgressionTypeResult.ProgressionV1Model = JsonHelpers.AutoDeserialize<ProgressionV1Model>(seamResponse.Json);
                        if (null != callback) {
                            callback(getProgressionTypeResult);
                        }
                        break;
                    // Unlike the session overload, nothing is logged here, so a failed read shows
                    // only through the result's SeamResponse and the unset ProgressionV1Model.
                    default:
                        if (null != callback) {
                            callback(getProgressionTypeResult);
                        }
                        break;
                }
                return;
            }));
        }
        /// <summary>
        /// Delegates to the token-less full overload with an empty query dictionary.
        /// </summary>
        public void getProgressionType(GetProgressionTypePathObject pathParams, Action<GetProgressionTypeResult> callback = null) {
            this.getProgressionType(pathParams, new Dictionary<string, string>(), callback);
        }
        /// <summary>
        /// Delegates to the session overload with an empty query dictionary; the string argument
        /// alone selects the token path.
        /// </summary>
        public void getProgressionType(GetProgressionTypePathObject pathParams, string sessionToken, Action<GetProgressionTypeResult> callback = null) {
            this.getProgressionType(pathParams, sessionToken, new Dictionary<string, string>(), callback);
        }
        /// <summary>
        /// PUTs a ProgressionV1UpdateModel to the update route for one id. No response model is
        /// parsed, so every status is handed to the callback unlogged. A null id ends the call
        /// before any request is made.
        /// </summary>
        public void updateProgressionType(ProgressionV1UpdateModel progressionV1UpdateModel, UpdateProgressionTypePathObject pathParams, Dictionary<string, string> queryParams, Action<UpdateProgressionTypeResult> callback = null) {
            string path = "/progression/v1/progression/update/{id}";
            if(null == pathParams.id) {
                Debug.LogError("updateProgressionType response failed: id request path param is required");
                return;
            } else {
                // Example: id "t1" gives /progression/v1/progression/update/t1, with no escaping
                // of the id.
                path = path.Replace("{id}", pathParams.id);
            }
            
                string queryString = "";
                List<string> queryStrings = new List<string>();
                foreach(KeyValuePair<string, string> entry in queryParams) {
                    queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(entry.Key), Uri.EscapeDataString(entry.Value)));
                }
                if(queryStrings.Count > 0) {
                    queryString = "?" + string.Join("&", queryStrings.ToArray());
                }
                SeamMonobehavior.RunCoroutine(SeamRequest.put(this.seamClient, path + queryString, JsonHelpers.Serialize<ProgressionV1UpdateModel>(progressionV1UpdateModel).ToString(), "application/json", 3, (SeamResponse seamResponse) => {
                UpdateProgressionTypeResult updateProgressionTypeResult = new UpdateProgressionTypeResult();
                updateProgressionTypeResult.SeamResponse = seamResponse;
                //universal results
                long responseCode = seamResponse.ResponseCode;
                // Only a default branch exists, so a failed update is detectable only through the
                // response code in SeamResponse.
                switch (responseCode) {
                    default:
                        if (null != callback) {
                            callback(updateProgressionTypeResult);
                        }
                        break;
                }
                return;
            }));
        }
        /// <summary>
        /// Delegates with an empty query dictionary.
        /// </summary>
        public void updateProgressionType(ProgressionV1UpdateModel progressionV1UpdateModel, UpdateProgressionTypePathObject pathParams, Action<UpdateProgressionTypeResult> callback = null) {
            this.updateProgressionType(progressionV1UpdateModel, pathParams, new Dictionary<string, string>(), callback);
        }
        /// <summary>
        /// Sends a DELETE for one type id with no body. No status is examined, so the outcome must
        /// be read from the SeamResponse in the result.
        /// </summary>
        public void deleteProgressionType(DeleteProgressionTypePathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteProgressionTypeResult> callback = null) {
            string path = "/progression/v1/progression/delete/{id}";
            if(null == pathParams.id) {
                Debug.LogError("deleteProgressionType response failed: id request path param is required");
                return;
            } else {
                path = path.Replace("{id}", pathParams.id);
            }
            
                string queryString = "";
                List<string> queryStrings = new List<string>();
                foreach(KeyValuePair<string, string> entry in queryParams) {
                    queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(entry.Key), Uri.EscapeDataString(entry.Value)));
                }
                if(queryStrings.Count > 0) {
                    queryString = "?" + string.Join("&", queryStrings.ToArray());
                }
                // SeamRequest.delete takes no body or content type, only the path with its query
                // string, the numeric argument 3 and the handler.
                SeamMonobehavior.RunCoroutine(SeamRequest.delete(this.seamClient, path + queryString, 3, (SeamResponse seamResponse) => {
                DeleteProgressionTypeResult deleteProgressionTypeResult = new DeleteProgressionTypeResult();
                deleteProgressionTypeResult.SeamResponse = seamResponse;
                //universal results
                long responseCode = seamResponse.ResponseCode;
                switch (responseCode) {
                    default:
                        if (null != callback) {
                            callback(deleteProgressionTypeResult);
                        }
                        break;
                }
                return;
            }));
        }
        /// <summary>
        /// Delegates with an empty query dictionary.
        /// </summary>
        public void deleteProgressionType(DeleteProgressionTypePathObject pathParams, Action<DeleteProgressionTypeResult> callback = null) {
            this.deleteProgressionType(pathParams, new Dictionary<string, string>(), callback);
        }
        /// <summary>
        /// Works like searchProgressionLevel but against the type search route, deserializing
        /// ProgressionV1SearchModel only on Ok. Filters come solely from queryParams.
        /// </summary>
        public void searchProgressionType(Dictionary<string, string> queryParams, Action<SearchProgressionTypeResult> callback = null) {
            string path = "/progression/v1/progression/search";
            
                string queryString = "";
                List<string> queryStrings = new List<string>();
                foreach(KeyValuePair<string, string> entry in queryParams) {
                    queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(entry.Key), Uri.EscapeDataString(entry.Value)));
                }
                if(queryStrings.Count > 0) {
                    queryString = "?" + string.Join("&", queryStrings.ToArray());
                }
                SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, path + queryString, 3, (SeamResponse seamResponse) => {
                SearchProgressionTypeResult searchProgressionTypeResult = new SearchProgressionTypeResult();
                searchProgressionTypeResult.SeamResponse = seamResponse;
                long responseCode = seamResponse.ResponseCode;
                switch (responseCode) {
                    case SeamHttpStatusCodes.Ok:
                        // Only this branch fills ProgressionV1SearchModel; the default branch
                        // logs, then calls back with it unset.
                        searchProgressionTypeResult.ProgressionV1SearchModel = JsonHelpers.AutoDeserialize<ProgressionV1SearchModel>(seamResponse.Json);
                        if (null != callback) {
                            callback(searchProgressionTypeResult);
                        }
                        break;
                    default:
                        Debug.LogError("searchProgressionType response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (null != callback) {
                            callback(searchProgressionTypeResult);
                        }
                        break;
                }
                return;
            }));
        }
        /// <summary>
        /// PUTs a ProgressionV1ContributeModel to the user route under the given session token. On
        /// Ok it returns the resulting ProgressionV1MyProgressionModel. There are no path
        /// parameters to check, and the token is passed on without any check here.
        /// </summary>
        public void contribute(ProgressionV1ContributeModel progressionV1ContributeModel, string sessionToken, Dictionary<string, string> queryParams, Action<ContributeResult> callback = null) {
            string path = "/progression/v1/user";
            
                string queryString = "";
                List<string> queryStrings = new List<string>();
                foreach(KeyValuePair<string, string> entry in queryParams) {
                    queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(entry.Key), Uri.EscapeDataString(entry.Value)));
                }
                if(queryStrings.Count > 0) {
                    queryString = "?" + string.Join("&", queryStrings.ToArray());
                }
                // In this put overload the token comes after the content type, followed by the
                // numeric argument 2 used by every session call here.
                SeamMonobehavior.RunCoroutine(SeamRequest.put(this.seamClient, path + queryString, JsonHelpers.Serialize<ProgressionV1ContributeModel>(progressionV1ContributeModel).ToString(), "application/json", sessionToken, 2, (SeamResponse seamResponse) => {
                ContributeResult contributeResult = new ContributeResult();
                contributeResult.SeamResponse = seamResponse;
                long responseCode = seamResponse.ResponseCode;
                switch (responseCode) {
                    case SeamHttpStatusCodes.Ok:
                        contributeResult.ProgressionV1MyProgressionModel = JsonHelpers.AutoDeserialize<ProgressionV1MyProgressionModel>(seamResponse.Json);
                        if (null != callback) {
                            callback(contributeResult);
                        }
                        break;
                    default:
                        // Failures are logged with code and body, and the callback then receives
                        // the result with ProgressionV1MyProgressionModel unset.
                        Debug.LogError("contribute response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (null != callback) {
                            callback(contributeResult);
                        }
                        break;
                }
                return;
            }));
        }
        /// <summary>
        /// Both contribute overloads take a session token; this one only adds the empty query
        /// dictionary.
        /// </summary>
        public void contribute(ProgressionV1ContributeModel progressionV1ContributeModel, string sessionToken, Action<ContributeResult> callback = null) {
            this.contribute(progressionV1ContributeModel, sessionToken, new Dictionary<string, string>(), callback);
        }
        /// <summary>
        /// PUTs a ProgressionV1OverwriteContributeModel to the overwrite route under the session
        /// token. Token handling and Ok deserialization match contribute, and non-Ok replies are
        /// logged before the callback.
        /// </summary>
        public void overwriteProgression(ProgressionV1OverwriteContributeModel progressionV1OverwriteContributeModel, string sessionToken, Dictionary<string, string> queryParams, Action<OverwriteProgressionResult> callback = null) {
            string path = "/progression/v1/user/overwrite";
            
                string queryString = "";
                List<string> queryStrings = new List<string>();
                foreach(KeyValuePair<string, string> entry in queryParams) {
                    queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(entry.Key), Uri.EscapeDataString(entry.Value)));
                }
                if(queryStrings.Count > 0) {
                    queryString = "?" + string.Join("&", queryStrings.ToArray());
                }
                SeamMonobehavior.RunCoroutine(SeamRequest.put(this.seamClient, path + queryString, JsonHelpers.Serialize<ProgressionV1OverwriteContributeModel>(progressionV1OverwriteContributeModel).ToString(), "application/json", sessionToken, 2, (SeamResponse seamResponse) => {
                OverwriteProgressionResult overwriteProgressionResult = new OverwriteProgressionResult();
                overwriteProgressionResult.SeamResponse = seamResponse;
                long responseCode = seamResponse.ResponseCode;
                switch (responseCode) {
                    case SeamHttpStatusCodes.Ok:
                        overwriteProgressionResult.ProgressionV1MyProgressionModel = JsonHelpers.AutoDeserialize<ProgressionV1MyProgressionModel>(seamResponse.Json);
                        if (null != callback) {
                            callback(overwriteProgressionResult);
                        }
                        break;
                    default:
                        Debug.LogError("overwriteProgression response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (null != callback) {
                            callback(overwriteProgressionResult);
                        }
                        break;
                }
                return;
            }));
        }
        /// <summary>
        /// Token-less variant of the overwrite. It sends to the same route with the numeric
        /// argument 3 instead of a token, and unlike the session variant it does not log non-Ok
        /// replies.
        /// </summary>
        public void overwriteProgression(ProgressionV1OverwriteContributeModel progressionV1OverwriteContributeModel, Dictionary<string, string> queryParams, Action<OverwriteProgressionResult> callback = null) {
            string path = "/progression/v1/user/overwrite";
            
                string queryString = "";
                List<string> queryStrings = new List<string>();
                foreach(KeyValuePair<string, string> entry in queryParams) {
                    queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(entry.Key), Uri.EscapeDataString(entry.Value)));
                }
                if(queryStrings.Count > 0) {
                    queryString = "?" + string.Join("&", queryStrings.ToArray());
                }
                SeamMonobehavior.RunCoroutine(SeamRequest.put(this.seamClient, path + queryString, JsonHelpers.Serialize<ProgressionV1OverwriteContributeModel>(progressionV1OverwriteContributeModel).ToString(), "application/json", 3, (SeamResponse seamResponse) => {
                OverwriteProgressionResult overwriteProgressionResult = new OverwriteProgressionResult();
                overwriteProgressionResult.SeamResponse = seamResponse;
                long responseCode = seamResponse.ResponseCode;
                switch (responseCode) {
                    case SeamHttpStatusCodes.Ok:
                        overwriteProgressionResult.ProgressionV1MyProgressionModel = JsonHelpers.AutoDeserialize<ProgressionV1MyProgressionModel>(seamResponse.Json);
                        if (null != callback) {
                            callback(overwriteProgressionResult);
                        }
                        break;
                    // The callback gets the result with ProgressionV1MyProgressionModel unset;
                    // only the response code tells the caller what happened.
                    default:
                        if (null != callback) {
                            callback(overwriteProgressionResult);
                        }
                        break;
                }
                return;
            }));
        }
        /// <summary>
        /// Delegates to the token-less overwrite with an empty query dictionary.
        /// </summary>
        public void overwriteProgression(ProgressionV1OverwriteContributeModel progressionV1OverwriteContributeModel, Action<OverwriteProgressionResult> callback = null) {
            this.overwriteProgression(progressionV1OverwriteContributeModel, new Dictionary<string, string>(), callback);
        }
        /// <summary>
        /// Delegates to the session overwrite with an empty query dictionary.
        /// </summary>
        public void overwriteProgression(ProgressionV1OverwriteContributeModel progressionV1OverwriteContributeModel, string sessionToken, Action<OverwriteProgressionResult> callback = null) {
            this.overwriteProgression(progressionV1OverwriteContributeModel, sessionToken, new Dictionary<string, string>(), callback);
        }
        /// <summary>
        /// GETs the /user/me route with the session token and the numeric argument 2, deserializing
        /// ProgressionV1MyProgressionModel only on Ok. There is no overload without queryParams, so
        /// callers must pass a dictionary, empty if they want no filters.
        /// </summary>
        public void myProgression(string sessionToken, Dictionary<string, string> queryParams, Action<MyProgressionResult> callback = null) {
            string path = "/progression/v1/user/me";
            
                string queryString = "";
                List<string> queryStrings = new List<string>();
                foreach(KeyValuePair<string, string> entry in queryParams) {
                    queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(entry.Key), Uri.EscapeDataString(entry.Value)));
                }
                if(queryStrings.Count > 0) {
                    queryString = "?" + string.Join("&", queryStrings.ToArray());
                }
                SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, path + queryString, sessionToken, 2, (SeamResponse seamResponse) => {
                MyProgressionResult myProgressionResult = new MyProgressionResult();
                myProgressionResult.SeamResponse = seamResponse;
                long responseCode = seamResponse.ResponseCode;
                switch (responseCode) {
                    case SeamHttpStatusCodes.Ok:
                        myProgressionResult.ProgressionV1MyProgressionModel = JsonHelpers.AutoDeserialize<ProgressionV1MyProgressionModel>(seamResponse.Json);
                        if (null != callback) {
                            callback(myProgressionResult);
                        }
                        break;
                    default:
                        // On failure the code and raw JSON are logged, and the callback still runs
                        // with the model unset.
                        Debug.LogError("myProgression response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (null != callback) {
                            callback(myProgressionResult);
                        }
                        break;
                }
                return;
            }));
        }
        /// <summary>
        /// GETs the progression route for the user given by pathParams.userId, with no session
        /// token and the numeric argument 3. It fills the same ProgressionV1MyProgressionModel as
        /// myProgression on Ok. A null userId logs and returns with no request and no callback, and
        /// there is no overload without queryParams.
        /// </summary>
        public void userProgression(UserProgressionPathObject pathParams, Dictionary<string, string> queryParams, Action<UserProgressionResult> callback = null) {
            string path = "/progression/v1/user/{userId}";
            if(null == pathParams.userId) {
                Debug.LogError("userProgression response failed: userId request path param is required");
                return;
            } else {
                // The placeholder here is {userId}, not {id}; for example, userId "u42" gives
                // /progression/v1/user/u42.
                path = path.Replace("{userId}", pathParams.userId);
            }
            
                string queryString = "";
                List<string> queryStrings = new List<string>();
                foreach(KeyValuePair<string, string> entry in queryParams) {
                    queryStrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(entry.Key), Uri.EscapeDataString(entry.Value)));
                }
                if(queryStrings.Count > 0) {
                    queryString = "?" + string.Join("&", queryStrings.ToArray());
                }
                SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, path + queryString, 3, (SeamResponse seamResponse) => {
                UserProgressionResult userProgressionResult = new UserProgressionResult();
                userProgressionResult.SeamResponse = seamResponse;
                long responseCode = seamResponse.ResponseCode;
                switch (responseCode) {
                    case SeamHttpStatusCodes.Ok:
                        userProgressionResult.ProgressionV1MyProgressionModel = JsonHelpers.AutoDeserialize<ProgressionV1MyProgressionModel>(seamResponse.Json);
                        if (null != callback) {
                            callback(userProgressionResult);
                        }
                        break;
                    default:
                        // Failures are logged and still passed to the callback, with
                        // ProgressionV1MyProgressionModel left unset.
                        Debug.LogError("userProgression response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (null != callback) {
                            callback(userProgressionResult);
                        }
                        break;
                }
                return;
            }));
        }
    }
}
