/*
 * Wraps the legal service's HTTP endpoints as callback-based methods over one shared
 * Core.SeamClient; these cover legal documents, opt variables and per-user data. Each full method
 * builds a fixed path and substitutes any {id} path parameter. It then turns the query dictionary
 * into an escaped query string and passes a SeamRequest get, post, put or delete coroutine to
 * SeamMonobehavior.RunCoroutine. The response lambda wraps the SeamResponse in a per-endpoint
 * Result object, parses the JSON body only on that endpoint's success code, logs other codes, and
 * hands the result to the callback either way. A missing required path or query parameter is
 * caught before any request: the method logs an error and returns without calling back.
 */
using System.Collections.Generic;
using Seam.SDK.Core;

namespace Seam.SDK.legal {
/// <summary>
/// Implements SeamLegal. The only field is the injected client, so several SeamLegalClient objects
/// built on one SeamClient share that client's state, including the flag set through
/// OperateAsMaster.
/// </summary>
public class SeamLegalClient : SeamLegal {
    
    /// <summary>
    /// Transport handed to every SeamRequest call below. It is never null-checked in this class, so
    /// a null client is passed on to SeamRequest unchanged.
    /// </summary>
    private Core.SeamClient seamClient;
    
    /// <summary>
    /// Stores the given client by reference without validating it. Changes made to that client
    /// elsewhere, such as setting OperateAsMaster, are seen by every request this wrapper makes
    /// afterwards.
    /// </summary>
    public SeamLegalClient(Core.SeamClient seamClient) {
        this.seamClient = seamClient;
    }
    
    /// <summary>
    /// Write-only, with no getter. Setting it changes the flag on the shared seamClient rather than
    /// on this wrapper, so it affects every user of that client from then on.
    /// </summary>
    public bool OperateAsMaster {
        set {
            seamClient.OperateAsMaster = value;
        }
    }
    /// <summary>Returns builder for SeamLegalClient.</summary>
    public static SeamLegalClientBuilder Builder() {
        // Creates a fresh builder on each call; nothing is cached or shared by this class.
        return new SeamLegalClientBuilder();
    }
    /// <summary>Creates a legal document in the database.</summary>
    public void postLegalDocumentCreate(Model.LegalDocumentModel legalDocumentModel, Dictionary<string, string> queryParams, System.Action<Result.PostLegalDocumentCreateResult>callback = null) {
        // Fixed path with no placeholders, so only the query string is appended before the
        // request.
        string path = "/legal/v1/legaldocument/create";
        string queryString = ""; 
        // Collects one key=value pair per dictionary entry. If queryParams is null, the foreach
        // throws NullReferenceException before any request starts. A null value makes
        // Uri.EscapeDataString throw ArgumentNullException.
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            // Key and value are escaped separately, so '=' or '&' inside them can't split the
            // pair. For example, key 'name' with value 'a b&c' becomes 'name=a%20b%26c'.
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        // The '?' is added only when at least one pair exists, so an empty dictionary leaves the
        // path bare. Pairs follow the dictionary's enumeration order: {limit: 10, skip: 0} yields
        // '?limit=10&skip=0'.
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // The model is serialized to a JSON string and sent as the body under the application/json
        // content type. The outcome reaches the caller only through the lambda, which calls
        // callback; this method itself returns nothing.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.post(seamClient, path + queryString, Utils.Json.JsonHelpers.Serialize(legalDocumentModel).ToString(), "application/json", 3, (Core.SeamResponse seamResponse) => {
            // A new result is built for each response and carries the raw SeamResponse, so callers
            // can still read the status code and JSON when no model was parsed.
            Result.PostLegalDocumentCreateResult parsedResult = new Result.PostLegalDocumentCreateResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                // Creation counts as successful only on the literal 201. Any other code, including
                // 200, falls to default and leaves LegalDocumentModel unset.
                case 201: {
                    parsedResult.LegalDocumentModel = Utils.Json.JsonHelpers.AutoDeserialize<Model.LegalDocumentModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                // A failure is logged and still reported: the callback receives the same result
                // type with only SeamResponse filled, so callers must check the model or
                // ResponseCode rather than treat the callback as success.
                default: {
                    // The log line carries the status code and raw body; apart from the result's
                    // SeamResponse, it is the only record of the failure.
                    UnityEngine.Debug.LogError("postLegalDocumentCreate response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See postLegalDocumentCreate(Model.LegalDocumentModel legalDocumentModel, Dictionary<string, string> queryParams, System.Action<Result.PostLegalDocumentCreateResult>callback = null) </summary>
    public void postLegalDocumentCreate(Model.LegalDocumentModel legalDocumentModel, System.Action<Result.PostLegalDocumentCreateResult>callback = null) {
        // Convenience overload. The new empty dictionary produces no query string, giving a plain
        // POST to the create path.
        postLegalDocumentCreate(legalDocumentModel, new Dictionary<string, string>(), callback);
    }
    /// <summary>Updates the passed legal document in the database.</summary>
    public void postLegalDocumentUpdate(Model.LegalDocumentModel legalDocumentModel, Dictionary<string, string> queryParams, System.Action<Result.PostLegalDocumentUpdateResult>callback = null) {
        // Same path as putLegalDocumentUpdate; the two differ only in HTTP verb and in the result
        // type handed to the callback.
        string path = "/legal/v1/legaldocument/update";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // Body and content type are built exactly as for create; only the path and the expected
        // status differ.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.post(seamClient, path + queryString, Utils.Json.JsonHelpers.Serialize(legalDocumentModel).ToString(), "application/json", 3, (Core.SeamResponse seamResponse) => {
            Result.PostLegalDocumentUpdateResult parsedResult = new Result.PostLegalDocumentUpdateResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                // Success here is matched against SeamHttpStatusCodes.Ok rather than the literal
                // 201 used by create; any other code goes to default.
                case SeamHttpStatusCodes.Ok: {
                    parsedResult.LegalDocumentModel = Utils.Json.JsonHelpers.AutoDeserialize<Model.LegalDocumentModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    // Logged under this method's own name, so the post and put variants of update
                    // can be told apart in the log.
                    UnityEngine.Debug.LogError("postLegalDocumentUpdate response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See postLegalDocumentUpdate(Model.LegalDocumentModel legalDocumentModel, Dictionary<string, string> queryParams, System.Action<Result.PostLegalDocumentUpdateResult>callback = null) </summary>
    public void postLegalDocumentUpdate(Model.LegalDocumentModel legalDocumentModel, System.Action<Result.PostLegalDocumentUpdateResult>callback = null) {
        // Forwards with an empty dictionary, so no '?' is appended to the update path.
        postLegalDocumentUpdate(legalDocumentModel, new Dictionary<string, string>(), callback);
    }
    /// <summary>Updates the passed legal document in the database.</summary>
    public void putLegalDocumentUpdate(Model.LegalDocumentModel legalDocumentModel, Dictionary<string, string> queryParams, System.Action<Result.PutLegalDocumentUpdateResult>callback = null) {
        // Reaches the same update path as postLegalDocumentUpdate but is sent through
        // SeamRequest.put.
        string path = "/legal/v1/legaldocument/update";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // Uses SeamRequest.put with the same argument order as the post calls: client, URL, JSON
        // body, content type, integer, response lambda.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.put(seamClient, path + queryString, Utils.Json.JsonHelpers.Serialize(legalDocumentModel).ToString(), "application/json", 3, (Core.SeamResponse seamResponse) => {
            Result.PutLegalDocumentUpdateResult parsedResult = new Result.PutLegalDocumentUpdateResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                case SeamHttpStatusCodes.Ok: {
                    // Parsed only on Ok; on any other code the callback runs with
                    // LegalDocumentModel unset.
                    parsedResult.LegalDocumentModel = Utils.Json.JsonHelpers.AutoDeserialize<Model.LegalDocumentModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    UnityEngine.Debug.LogError("putLegalDocumentUpdate response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See putLegalDocumentUpdate(Model.LegalDocumentModel legalDocumentModel, Dictionary<string, string> queryParams, System.Action<Result.PutLegalDocumentUpdateResult>callback = null) </summary>
    public void putLegalDocumentUpdate(Model.LegalDocumentModel legalDocumentModel, System.Action<Result.PutLegalDocumentUpdateResult>callback = null) {
        // Forwards with an empty dictionary, so the request URL is just the update path.
        putLegalDocumentUpdate(legalDocumentModel, new Dictionary<string, string>(), callback);
    }
    /// <summary>Retrieves a legal document from the database.</summary>
    public void getLegalDocumentRetrieve(Path.GetLegalDocumentRetrievePathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.GetLegalDocumentRetrieveResult>callback = null) {
        // The {id} placeholder is filled before the query string is built; path and query are
        // joined only at the request call.
        string path = "/legal/v1/legaldocument/retrieve/{id}";
        // A null id logs an error and returns before any request is made, and the callback is
        // never invoked. A null pathParams throws NullReferenceException here instead.
        if (pathParams.id == null) {
            UnityEngine.Debug.LogError("getLegalDocumentRetrieve response failed: id request path param is required");
            return;
        }
        // Replaces the placeholder with the id as given. For example, id '42' yields
        // '/legal/v1/legaldocument/retrieve/42'.
        path = path.Replace("{id}", pathParams.id);
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // The get overload of SeamRequest takes no body or content type; only the client, combined
        // URL, integer argument and lambda are passed.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.get(seamClient, path + queryString, 3, (Core.SeamResponse seamResponse) => {
            Result.GetLegalDocumentRetrieveResult parsedResult = new Result.GetLegalDocumentRetrieveResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                case SeamHttpStatusCodes.Ok: {
                    // Parsed into a single LegalDocumentModel only on Ok; other codes leave it
                    // unset but still reach the callback.
                    parsedResult.LegalDocumentModel = Utils.Json.JsonHelpers.AutoDeserialize<Model.LegalDocumentModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    UnityEngine.Debug.LogError("getLegalDocumentRetrieve response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See getLegalDocumentRetrieve(Path.GetLegalDocumentRetrievePathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.GetLegalDocumentRetrieveResult>callback = null) </summary>
    public void getLegalDocumentRetrieve(Path.GetLegalDocumentRetrievePathObject pathParams, System.Action<Result.GetLegalDocumentRetrieveResult>callback = null) {
        // Forwards with an empty dictionary; the id check in the full overload still applies.
        getLegalDocumentRetrieve(pathParams, new Dictionary<string, string>(), callback);
    }
    /// <summary>Gets the legal documents by filter.</summary>
    public void searchLegalDocument(Dictionary<string, string> queryParams, System.Action<Result.SearchLegalDocumentResult>callback = null) {
        // No overload without queryParams exists for this method, since limit and skip must always
        // be supplied.
        string path = "/legal/v1/legaldocument/search";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        // Only the presence of each key is checked, not its value. A missing key logs and returns
        // with no request and no callback. limit is checked first, so only its error appears when
        // both are missing.
        if (!queryParams.ContainsKey("limit")) {
            UnityEngine.Debug.LogError("searchLegalDocument response failed: limit request querystring param is required");
            return;
        }
        if (!queryParams.ContainsKey("skip")) {
            UnityEngine.Debug.LogError("searchLegalDocument response failed: skip request querystring param is required");
            return;
        }
        // The required keys are encoded together with any extra filter entries, in dictionary
        // order. For example, {limit: 5, skip: 10} yields '?limit=5&skip=10'.
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // Plain GET; paging and filtering are carried entirely in the query string.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.get(seamClient, path + queryString, 3, (Core.SeamResponse seamResponse) => {
            Result.SearchLegalDocumentResult parsedResult = new Result.SearchLegalDocumentResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                case SeamHttpStatusCodes.Ok: {
                    // On Ok the body is parsed as a LegalDocumentSearchModel rather than as a
                    // single document.
                    parsedResult.LegalDocumentSearchModel = Utils.Json.JsonHelpers.AutoDeserialize<Model.LegalDocumentSearchModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    UnityEngine.Debug.LogError("searchLegalDocument response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary>Deletes a legal document from the database.</summary>
    public void deleteLegalDocument(Path.DeleteLegalDocumentPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.DeleteLegalDocumentResult>callback = null) {
        // Delete targets the document by id in the path; the full overload accepts extra query
        // parameters.
        string path = "/legal/v1/legaldocument/delete/{id}";
        // Same guard as retrieve: a null id ends the call with a log line, no request and no
        // callback.
        if (pathParams.id == null) {
            UnityEngine.Debug.LogError("deleteLegalDocument response failed: id request path param is required");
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
        
        // Sent through SeamRequest.delete with no body.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.delete(seamClient, path + queryString, 3, (Core.SeamResponse seamResponse) => {
            Result.DeleteLegalDocumentResult parsedResult = new Result.DeleteLegalDocumentResult();
            parsedResult.SeamResponse = seamResponse;
            // The switch has only a default branch. No code counts as success or failure, nothing
            // is logged or parsed, and the callback gets only the raw SeamResponse, so it must
            // check ResponseCode itself.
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
    /// <summary> See deleteLegalDocument(Path.DeleteLegalDocumentPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.DeleteLegalDocumentResult>callback = null) </summary>
    public void deleteLegalDocument(Path.DeleteLegalDocumentPathObject pathParams, System.Action<Result.DeleteLegalDocumentResult>callback = null) {
        // Forwards with an empty dictionary, so the URL is just '/legal/v1/legaldocument/delete/'
        // followed by the id.
        deleteLegalDocument(pathParams, new Dictionary<string, string>(), callback);
    }
    /// <summary>Gets the legal document from the database to be shown to the user.</summary>
    public void getLegalDocumentValidateRetrieve(Dictionary<string, string> queryParams, System.Action<Result.GetLegalDocumentValidateRetrieveResult>callback = null) {
        // No overload without queryParams exists for this method, since userId is required.
        string path = "/legal/v1/legaldocument/validateretrieve";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        // Checks only that the userId key exists. Its value is escaped with the others in the loop
        // below, so a null value throws ArgumentNullException there.
        if (!queryParams.ContainsKey("userId")) {
            UnityEngine.Debug.LogError("getLegalDocumentValidateRetrieve response failed: userId request querystring param is required");
            return;
        }
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // Passes 1 as the integer argument to SeamRequest.get, where most calls in this class pass
        // 3; postOpt does the same.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.get(seamClient, path + queryString, 1, (Core.SeamResponse seamResponse) => {
            Result.GetLegalDocumentValidateRetrieveResult parsedResult = new Result.GetLegalDocumentValidateRetrieveResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                case SeamHttpStatusCodes.Ok: {
                    // On Ok the body is parsed into LegalDocRetrieveSearchModel, a different type
                    // from the LegalDocumentModel that the other document endpoints return.
                    parsedResult.LegalDocRetrieveSearchModel = Utils.Json.JsonHelpers.AutoDeserialize<Model.LegalDocRetrieveSearchModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    UnityEngine.Debug.LogError("getLegalDocumentValidateRetrieve response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary>Marks the passed legal document as validated in the database.</summary>
    public void validateLegalDocument(Model.LegalDocumentModel legalDocumentModel, Dictionary<string, string> queryParams, System.Action<Result.ValidateLegalDocumentResult>callback = null) {
        // Posts the document model to the validate path; the query string is built the same way as
        // for the other POST endpoints.
        string path = "/legal/v1/legaldocument/validate";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // The whole document model is serialized as the body; no id is placed in the path.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.post(seamClient, path + queryString, Utils.Json.JsonHelpers.Serialize(legalDocumentModel).ToString(), "application/json", 3, (Core.SeamResponse seamResponse) => {
            Result.ValidateLegalDocumentResult parsedResult = new Result.ValidateLegalDocumentResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                case SeamHttpStatusCodes.Ok: {
                    // On Ok the response body is parsed back into a LegalDocumentModel; other
                    // codes log and still call back.
                    parsedResult.LegalDocumentModel = Utils.Json.JsonHelpers.AutoDeserialize<Model.LegalDocumentModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    UnityEngine.Debug.LogError("validateLegalDocument response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See validateLegalDocument(Model.LegalDocumentModel legalDocumentModel, Dictionary<string, string> queryParams, System.Action<Result.ValidateLegalDocumentResult>callback = null) </summary>
    public void validateLegalDocument(Model.LegalDocumentModel legalDocumentModel, System.Action<Result.ValidateLegalDocumentResult>callback = null) {
        // Forwards with an empty dictionary, giving a plain POST to the validate path.
        validateLegalDocument(legalDocumentModel, new Dictionary<string, string>(), callback);
    }
    /// <summary>Updates the list of multiplayers opt variables for particular user.</summary>
    public void postOpt(Model.OptListModel optListModel, Dictionary<string, string> queryParams, System.Action<Result.PostOptResult>callback = null) {
        // Opt endpoint at the root of the opt path; the whole list model is sent in one request.
        string path = "/legal/v1/opt";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // Serializes the OptListModel as the JSON body and passes 1 as the integer argument,
        // matching getLegalDocumentValidateRetrieve.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.post(seamClient, path + queryString, Utils.Json.JsonHelpers.Serialize(optListModel).ToString(), "application/json", 1, (Core.SeamResponse seamResponse) => {
            Result.PostOptResult parsedResult = new Result.PostOptResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                // As with document creation, only the literal 201 counts as success; the returned
                // OptListModel is parsed only then.
                case 201: {
                    parsedResult.OptListModel = Utils.Json.JsonHelpers.AutoDeserialize<Model.OptListModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    UnityEngine.Debug.LogError("postOpt response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See postOpt(Model.OptListModel optListModel, Dictionary<string, string> queryParams, System.Action<Result.PostOptResult>callback = null) </summary>
    public void postOpt(Model.OptListModel optListModel, System.Action<Result.PostOptResult>callback = null) {
        // Forwards with an empty dictionary, so the URL is exactly '/legal/v1/opt'.
        postOpt(optListModel, new Dictionary<string, string>(), callback);
    }
    /// <summary>Returns the filtered list of user's multiplayers opt variables within the entire database.</summary>
    public void searchOpt(Dictionary<string, string> queryParams, System.Action<Result.SearchOptResult>callback = null) {
        // Like searchLegalDocument, this method has no shorter overload, because paging keys are
        // required.
        string path = "/legal/v1/opt/search";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        // limit is checked before skip. Either one missing logs and returns with no request and no
        // callback; values are not checked.
        if (!queryParams.ContainsKey("limit")) {
            UnityEngine.Debug.LogError("searchOpt response failed: limit request querystring param is required");
            return;
        }
        if (!queryParams.ContainsKey("skip")) {
            UnityEngine.Debug.LogError("searchOpt response failed: skip request querystring param is required");
            return;
        }
        // Builds pairs from every entry, required or not, so extra search filters travel in the
        // same query string.
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.get(seamClient, path + queryString, 3, (Core.SeamResponse seamResponse) => {
            Result.SearchOptResult parsedResult = new Result.SearchOptResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                case SeamHttpStatusCodes.Ok: {
                    // On Ok the body is parsed as an OptSearchModel; other codes leave it unset.
                    parsedResult.OptSearchModel = Utils.Json.JsonHelpers.AutoDeserialize<Model.OptSearchModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    UnityEngine.Debug.LogError("searchOpt response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary>Uses the multiplayers migration model as parameter and updates the corresponding list of multiplayers opt variables within the database.</summary>
    public void migrateMultiplayersOpt(Model.MultiplayersMigrationOptModel multiplayersMigrationOptModel, Dictionary<string, string> queryParams, System.Action<Result.MigrateMultiplayersOptResult>callback = null) {
        // Posts the migration model, but a successful response is parsed as an OptListModel, not
        // as the type that was sent.
        string path = "/legal/v1/opt/migrate/multiplayers";
        string queryString = ""; 
        List<string> queryMapPairs = new List<string>();
        foreach (KeyValuePair<string, string> kvp in queryParams) {
            queryMapPairs.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(kvp.Key), System.Uri.EscapeDataString(kvp.Value)));
        }
        if (queryMapPairs.Count > 0) {
            queryString = "?" + string.Join("&", queryMapPairs.ToArray());
        }
        
        // The migration model is serialized as the body in the same way as the other POST
        // endpoints.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.post(seamClient, path + queryString, Utils.Json.JsonHelpers.Serialize(multiplayersMigrationOptModel).ToString(), "application/json", 3, (Core.SeamResponse seamResponse) => {
            Result.MigrateMultiplayersOptResult parsedResult = new Result.MigrateMultiplayersOptResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                case SeamHttpStatusCodes.Ok: {
                    // On Ok the resulting opt list is parsed into OptListModel, the same result
                    // field type that postOpt uses.
                    parsedResult.OptListModel = Utils.Json.JsonHelpers.AutoDeserialize<Model.OptListModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    UnityEngine.Debug.LogError("migrateMultiplayersOpt response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See migrateMultiplayersOpt(Model.MultiplayersMigrationOptModel multiplayersMigrationOptModel, Dictionary<string, string> queryParams, System.Action<Result.MigrateMultiplayersOptResult>callback = null) </summary>
    public void migrateMultiplayersOpt(Model.MultiplayersMigrationOptModel multiplayersMigrationOptModel, System.Action<Result.MigrateMultiplayersOptResult>callback = null) {
        // Forwards with an empty dictionary, so the request goes to the migrate path with no query
        // string.
        migrateMultiplayersOpt(multiplayersMigrationOptModel, new Dictionary<string, string>(), callback);
    }
    /// <summary>Deletes a multiplayers migration opt entry from the database.</summary>
    public void deleteOpt(Path.DeleteOptPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.DeleteOptResult>callback = null) {
        // Opt entries are deleted by id in the path, following the same pattern as
        // deleteLegalDocument.
        string path = "/legal/v1/opt/delete/{id}";
        // A null id stops the call before any request, with a logged error and no callback.
        if (pathParams.id == null) {
            UnityEngine.Debug.LogError("deleteOpt response failed: id request path param is required");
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
            Result.DeleteOptResult parsedResult = new Result.DeleteOptResult();
            parsedResult.SeamResponse = seamResponse;
            // Default-only switch: every status reaches the callback unlogged and unparsed, so
            // success must be read from SeamResponse.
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
    /// <summary> See deleteOpt(Path.DeleteOptPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.DeleteOptResult>callback = null) </summary>
    public void deleteOpt(Path.DeleteOptPathObject pathParams, System.Action<Result.DeleteOptResult>callback = null) {
        // Forwards with an empty dictionary; the id check still runs in the full overload.
        deleteOpt(pathParams, new Dictionary<string, string>(), callback);
    }
    /// <summary>Gets the recycle user model by user id.</summary>
    public void getUserAdditionalInfo(Path.GetUserAdditionalInfoPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.GetUserAdditionalInfoResult>callback = null) {
        // The id sits in the middle of the path. For example, id 'u1' yields
        // '/legal/v1/user/u1/info'.
        string path = "/legal/v1/user/{id}/info";
        // Null id guard: logs, returns early and never calls back.
        if (pathParams.id == null) {
            UnityEngine.Debug.LogError("getUserAdditionalInfo response failed: id request path param is required");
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
        
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.get(seamClient, path + queryString, 3, (Core.SeamResponse seamResponse) => {
            Result.GetUserAdditionalInfoResult parsedResult = new Result.GetUserAdditionalInfoResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                case SeamHttpStatusCodes.Ok: {
                    // On Ok the body is parsed as a RecycleUserModel; other codes log and call
                    // back with it unset.
                    parsedResult.RecycleUserModel = Utils.Json.JsonHelpers.AutoDeserialize<Model.RecycleUserModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    UnityEngine.Debug.LogError("getUserAdditionalInfo response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See getUserAdditionalInfo(Path.GetUserAdditionalInfoPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.GetUserAdditionalInfoResult>callback = null) </summary>
    public void getUserAdditionalInfo(Path.GetUserAdditionalInfoPathObject pathParams, System.Action<Result.GetUserAdditionalInfoResult>callback = null) {
        // Forwards with an empty dictionary, so the URL is just the user's info path.
        getUserAdditionalInfo(pathParams, new Dictionary<string, string>(), callback);
    }
    /// <summary>Anonymizes the user data in the database.</summary>
    public void anonymizeUserData(Path.AnonymizeUserDataPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.AnonymizeUserDataResult>callback = null) {
        // The user is named only by the id in the path; the request carries no body.
        string path = "/legal/v1/user/{id}/anonymize";
        if (pathParams.id == null) {
            UnityEngine.Debug.LogError("anonymizeUserData response failed: id request path param is required");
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
        
        // POST with a null body and an empty content type; the matching restoreUserData call uses
        // PUT instead.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.post(seamClient, path + queryString, null, "", 3, (Core.SeamResponse seamResponse) => {
            Result.AnonymizeUserDataResult parsedResult = new Result.AnonymizeUserDataResult();
            parsedResult.SeamResponse = seamResponse;
            // Default-only switch: no status is logged or parsed, and the callback must read
            // ResponseCode to learn the outcome.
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
    /// <summary> See anonymizeUserData(Path.AnonymizeUserDataPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.AnonymizeUserDataResult>callback = null) </summary>
    public void anonymizeUserData(Path.AnonymizeUserDataPathObject pathParams, System.Action<Result.AnonymizeUserDataResult>callback = null) {
        // Forwards with an empty dictionary; the id guard in the full overload still applies.
        anonymizeUserData(pathParams, new Dictionary<string, string>(), callback);
    }
    /// <summary>Restores the anonymized data of the specified user in the database.</summary>
    public void restoreUserData(Path.RestoreUserDataPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.RestoreUserDataResult>callback = null) {
        // Counterpart of anonymizeUserData on the '/restore' path, identified the same way by user
        // id.
        string path = "/legal/v1/user/{id}/restore";
        if (pathParams.id == null) {
            UnityEngine.Debug.LogError("restoreUserData response failed: id request path param is required");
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
        
        // Sent through SeamRequest.put with a null body and an empty content type.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.put(seamClient, path + queryString, null, "", 3, (Core.SeamResponse seamResponse) => {
            Result.RestoreUserDataResult parsedResult = new Result.RestoreUserDataResult();
            parsedResult.SeamResponse = seamResponse;
            // Default-only switch: every response goes to the callback with just SeamResponse set
            // and nothing logged.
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
    /// <summary> See restoreUserData(Path.RestoreUserDataPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.RestoreUserDataResult>callback = null) </summary>
    public void restoreUserData(Path.RestoreUserDataPathObject pathParams, System.Action<Result.RestoreUserDataResult>callback = null) {
        restoreUserData(pathParams, new Dictionary<string, string>(), callback);
    }
    /// <summary>Gets the user's sensitive data by user id.</summary>
    public void getUserSensitiveData(Path.GetUserSensitiveDataPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.GetUserSensitiveDataResult>callback = null) {
        // Same id-in-path pattern as the other user endpoints. For example, id 'u1' yields
        // '/legal/v1/user/u1/data'.
        string path = "/legal/v1/user/{id}/data";
        // Null id guard: logs an error and returns with no request and no callback.
        if (pathParams.id == null) {
            UnityEngine.Debug.LogError("getUserSensitiveData response failed: id request path param is required");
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
        
        // Plain GET with no body; any extra filters are sent only as query parameters.
        SeamMonobehavior.RunCoroutine(Core.SeamRequest.get(seamClient, path + queryString, 3, (Core.SeamResponse seamResponse) => {
            Result.GetUserSensitiveDataResult parsedResult = new Result.GetUserSensitiveDataResult();
            parsedResult.SeamResponse = seamResponse;
            switch (seamResponse.ResponseCode) {
                case SeamHttpStatusCodes.Ok: {
                    // On Ok the body is parsed as a UserSensitiveModel; other codes log and pass a
                    // result with it unset.
                    parsedResult.UserSensitiveModel = Utils.Json.JsonHelpers.AutoDeserialize<Model.UserSensitiveModel>(seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    break;
                }
                default: {
                    UnityEngine.Debug.LogError("getUserSensitiveData response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                    if (callback != null) {
                        callback(parsedResult);
                    }
                    
                    break;
                }
            }
        }));
    }
    /// <summary> See getUserSensitiveData(Path.GetUserSensitiveDataPathObject pathParams, Dictionary<string, string> queryParams, System.Action<Result.GetUserSensitiveDataResult>callback = null) </summary>
    public void getUserSensitiveData(Path.GetUserSensitiveDataPathObject pathParams, System.Action<Result.GetUserSensitiveDataResult>callback = null) {
        // Forwards with an empty dictionary, so the request URL is just the user's data path.
        getUserSensitiveData(pathParams, new Dictionary<string, string>(), callback);
    }
}
}
