/*
 * Wraps the service's composite endpoints as callback-style methods that all follow one pattern.
 * Each method fills any path placeholders from a path-parameter object and percent-encodes the
 * caller's query dictionary into a query string. Where there is a body, it serializes the request
 * model to JSON. It then hands the request to SeamRequest, run as a coroutine through
 * SeamMonobehavior, whose response lambda wraps the reply in a typed result, deserializes the body
 * only on the status that arm expects, and passes the result to the optional callback. Every
 * request goes through the one SeamClient given to the constructor, so settings on it such as
 * OperateAsMaster apply to all calls. Overloads that omit the query dictionary forward to the
 * matching fuller overload with an empty dictionary.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine.Networking;
using UnityEngine;
using UnityEngine.Events;
using Seam.SDK.Core;
using Seam.SDK.Common;
using Seam.SDK.Utils;
using Seam.SDK.Utils.Json;
using Seam.SDK.composite.Result;
using Seam.SDK.composite.Path;
using Seam.SDK.composite.Model;

namespace Seam.SDK.composite
{
    /// <summary>
    /// Implements SeamComposite on top of a SeamClient. Its only state is that client, so separate
    /// calls share nothing else: each builds its own path, query string and result object.
    /// </summary>
    public class SeamCompositeClient: SeamComposite
    {
        /// <summary>
        /// The client handed to every SeamRequest call in this class. It is set once in the
        /// constructor, never replaced, and not checked for null here.
        /// </summary>
        private SeamClient seamClient;

        /// <summary>
        /// Stores the given client rather than creating one, so its configuration is whatever the
        /// caller set up before or after construction.
        /// </summary>
        public SeamCompositeClient(SeamClient seamClient)
        {
            this.seamClient = seamClient;
        }

        /// <summary>
        /// Write-only: forwards the flag straight to the shared client. It therefore affects every
        /// later request from this instance and from any other code holding the same client.
        /// </summary>
        public bool OperateAsMaster
        {
            set
            {
                seamClient.OperateAsMaster = value;
            }
        }

        /// <summary>
        /// Returns a new builder on each call, so builders are never shared between callers.
        /// </summary>
        public static SeamCompositeClientBuilder Builder()
        {
            return new SeamCompositeClientBuilder();
        }



        /// <param name="queryParams">Enables override of any standard HTTP querystring parameters not otherwise defined in the callback function</param>
         public void postRegisterService(CompositeV1RegisterServiceModel compositeV1RegisterServiceModel, Dictionary<string, string> queryParams, Action<PostRegisterServiceResult> callback = null)
         {
            // A fixed path with no placeholders, so only the query string and the serialized body
            // vary between calls.
            string path = "/composite/v1/service/register";
            string querystring = "";
            var _query = new List<string>();
            // Each key and value is percent-encoded separately with Uri.EscapeDataString before
            // being joined with '='. A value such as "a b&c" becomes "a%20b%26c" and cannot split
            // into extra parameters. A null queryParams throws NullReferenceException here before
            // any request is sent, and a null value makes EscapeDataString throw
            // ArgumentNullException.
            foreach (KeyValuePair<string, string> pair in queryParams) {
                _query.Add(string.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            // An empty dictionary leaves querystring as "", so the request goes to the bare path
            // with no trailing '?'. For example, {"x":"1","y":"2"} yields "?x=1&y=2", with pairs
            // in the dictionary's enumeration order.
            if (_query.Count > 0) {
                querystring = "?" + String.Join("&", _query.ToArray());
            }

            // Schedules the POST as a coroutine with the model serialized to a JSON string. The
            // method returns nothing, so the lambda-driven callback is the only way a caller
            // learns the outcome.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + querystring, JsonHelpers.Serialize(compositeV1RegisterServiceModel).ToString(), "application/json", 3, (seamResponse) => {
                PostRegisterServiceResult result = new PostRegisterServiceResult();
                 result.SeamResponse = seamResponse;
                 // The switch has only a default arm. Every status code, success or failure,
                 // reaches the callback with just SeamResponse set, nothing is deserialized and
                 // nothing is logged, so callers must read result.SeamResponse.ResponseCode
                 // themselves.
                 switch (seamResponse.ResponseCode) 
                 {
                     default:
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                 }
            
             }));
         }

         /// <summary>
         /// Sends with no extra query parameters by passing a new empty dictionary, which also
         /// keeps the full overload's foreach from meeting a null dictionary.
         /// </summary>
         public void postRegisterService(CompositeV1RegisterServiceModel compositeV1RegisterServiceModel, Action<PostRegisterServiceResult> callback = null)
         {
            postRegisterService(compositeV1RegisterServiceModel, new Dictionary<string, string>{}, callback);
         }

        /// <param name="queryParams">Enables override of any standard HTTP querystring parameters not otherwise defined in the callback function</param>
         public void postCommandsBatchCreate(CompositeV1CommandBatchModel compositeV1CommandBatchModel, Dictionary<string, string> queryParams, Action<PostCommandsBatchCreateResult> callback = null)
         {
            // Posts the batch model as JSON to this fixed path; the created batch comes back only
            // through the callback.
            string path = "/composite/v1/batch/create";
            string querystring = "";
            var _query = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams) {
                _query.Add(string.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (_query.Count > 0) {
                querystring = "?" + String.Join("&", _query.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + querystring, JsonHelpers.Serialize(compositeV1CommandBatchModel).ToString(), "application/json", 3, (seamResponse) => {
                PostCommandsBatchCreateResult result = new PostCommandsBatchCreateResult();
                 result.SeamResponse = seamResponse;
                 switch (seamResponse.ResponseCode) 
                 {
                    // Success here is the literal 201 rather than SeamHttpStatusCodes.Ok as in the
                    // other methods. Any other status takes the default arm and leaves the model
                    // property unassigned.
                    case 201:
                        // The batch is parsed from the response JSON, so the callback sees the
                        // model as returned by the server rather than the instance that was sent.
                        result.CompositeV1CommandBatchModel = JsonHelpers.AutoDeserialize<CompositeV1CommandBatchModel>(seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                     // Failures are logged with the status and raw JSON and are still delivered,
                     // so the callback fires for both outcomes. Callers tell them apart by the
                     // response code or by whether the model was assigned.
                     default:
                         Debug.LogError("postCommandsBatchCreate response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                 }
            
             }));
         }

         /// <summary>
         /// Forwards with an empty query dictionary; logging and callback behavior are those of the
         /// full overload.
         /// </summary>
         public void postCommandsBatchCreate(CompositeV1CommandBatchModel compositeV1CommandBatchModel, Action<PostCommandsBatchCreateResult> callback = null)
         {
            postCommandsBatchCreate(compositeV1CommandBatchModel, new Dictionary<string, string>{}, callback);
         }

         /// <param name="pathParams">Path Parameters</param>
        /// <param name="sessionToken">Authentication Token</param>
        /// <param name="queryParams">Enables override of any standard HTTP querystring parameters not otherwise defined in the callback function</param>
         public void getCommandsBatch(GetCommandsBatchPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetCommandsBatchResult> callback = null)
         {
            // Template with one placeholder that must be filled before sending. The id is
            // substituted as given, so id "b42" yields "/composite/v1/batch/b42".
            string path = "/composite/v1/batch/{id}";
            // A null id stops the call after logging: no request is made and the callback is never
            // invoked, so a caller waiting on it gets no signal. A null pathParams object throws
            // NullReferenceException here instead.
            if (pathParams.id == null) {
                Debug.LogError("getCommandsBatch response failed: id request path param is required");
                return;
            }
            path = path.Replace("{id}", pathParams.id);
            string querystring = "";
            var _query = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams) {
                _query.Add(string.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (_query.Count > 0) {
                querystring = "?" + String.Join("&", _query.ToArray());
            }

            // The token-bearing variant passes sessionToken through to SeamRequest.get together
            // with the number 2. The tokenless overload passes 3 and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + querystring, sessionToken, 2, (seamResponse) => {
                GetCommandsBatchResult result = new GetCommandsBatchResult();
                 result.SeamResponse = seamResponse;
                 switch (seamResponse.ResponseCode) 
                 {
                    // Only SeamHttpStatusCodes.Ok causes the body in seamResponse.Json to be
                    // parsed into the batch model.
                    case SeamHttpStatusCodes.Ok:
                        result.CompositeV1CommandBatchModel = JsonHelpers.AutoDeserialize<CompositeV1CommandBatchModel>(seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                     // This overload logs failed responses; the tokenless overload below does not,
                     // though both still call back.
                     default:
                         Debug.LogError("getCommandsBatch response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                 }
            
             }));
         }

         /// <param name="pathParams">Path Parameters</param>
        /// <param name="queryParams">Enables override of any standard HTTP querystring parameters not otherwise defined in the callback function</param>
         public void getCommandsBatch(GetCommandsBatchPathObject pathParams, Dictionary<string, string> queryParams, Action<GetCommandsBatchResult> callback = null)
         {
            // Same required-id check and path substitution as the token overload, including
            // returning without a callback when the id is null.
            string path = "/composite/v1/batch/{id}";
            if (pathParams.id == null) {
                Debug.LogError("getCommandsBatch response failed: id request path param is required");
                return;
            }
            path = path.Replace("{id}", pathParams.id);
            string querystring = "";
            var _query = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams) {
                _query.Add(string.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (_query.Count > 0) {
                querystring = "?" + String.Join("&", _query.ToArray());
            }

            // No session token argument is passed to SeamRequest.get here.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + querystring, 3, (seamResponse) => {
                GetCommandsBatchResult result = new GetCommandsBatchResult();
                 result.SeamResponse = seamResponse;
                 switch (seamResponse.ResponseCode) 
                 {
                    case SeamHttpStatusCodes.Ok:
                        result.CompositeV1CommandBatchModel = JsonHelpers.AutoDeserialize<CompositeV1CommandBatchModel>(seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                     // Unlike the token overload, failures are not logged. The callback still
                     // receives the result, with only SeamResponse set.
                     default:
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                 }
            
             }));
         }

         /// <param name="pathParams">Path Parameters</param>  
         public void getCommandsBatch(GetCommandsBatchPathObject pathParams, Action<GetCommandsBatchResult> callback = null)
         {
            // Routes to the tokenless full overload with an empty query, so the null-id check and
            // the silent return there still apply.
            getCommandsBatch(pathParams, new Dictionary<string, string>{}, callback);
         }

         /// <param name="pathParams">Path Parameters</param>
        /// <param name="sessionToken">Authentication Token</param>  
         public void getCommandsBatch(GetCommandsBatchPathObject pathParams, string sessionToken, Action<GetCommandsBatchResult> callback = null)
         {
            // Routes to the token overload with an empty query; sessionToken is passed on
            // unchanged, including when it is null.
            getCommandsBatch(pathParams, sessionToken, new Dictionary<string, string>{}, callback);
         }

        /// <param name="queryParams">Enables override of any standard HTTP querystring parameters not otherwise defined in the callback function</param>
         public void postCommandsBatchUpdate(CompositeV1CommandBatchModel compositeV1CommandBatchModel, Dictionary<string, string> queryParams, Action<PostCommandsBatchUpdateResult> callback = null)
         {
            // There is no id in the path. Whatever identifies the batch being updated travels in
            // the serialized model or in the query parameters.
            string path = "/composite/v1/batch/update";
            string querystring = "";
            var _query = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams) {
                _query.Add(string.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (_query.Count > 0) {
                querystring = "?" + String.Join("&", _query.ToArray());
            }

            // The whole model is serialized and posted, so every field on it is sent, not only the
            // changed ones.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + querystring, JsonHelpers.Serialize(compositeV1CommandBatchModel).ToString(), "application/json", 3, (seamResponse) => {
                PostCommandsBatchUpdateResult result = new PostCommandsBatchUpdateResult();
                 result.SeamResponse = seamResponse;
                 switch (seamResponse.ResponseCode) 
                 {
                    // Update counts SeamHttpStatusCodes.Ok as success, whereas create expects 201.
                    // On success the returned batch is parsed into the result.
                    case SeamHttpStatusCodes.Ok:
                        result.CompositeV1CommandBatchModel = JsonHelpers.AutoDeserialize<CompositeV1CommandBatchModel>(seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                     default:
                         Debug.LogError("postCommandsBatchUpdate response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                 }
            
             }));
         }

         /// <summary>
         /// Forwards with an empty query dictionary to the full update overload.
         /// </summary>
         public void postCommandsBatchUpdate(CompositeV1CommandBatchModel compositeV1CommandBatchModel, Action<PostCommandsBatchUpdateResult> callback = null)
         {
            postCommandsBatchUpdate(compositeV1CommandBatchModel, new Dictionary<string, string>{}, callback);
         }

         /// <param name="pathParams">Path Parameters</param>
        /// <param name="queryParams">Enables override of any standard HTTP querystring parameters not otherwise defined in the callback function</param>
         public void deleteCommandsBatch(DeleteCommandsBatchPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteCommandsBatchResult> callback = null)
         {
            // The id is placed in the path as given after the null check, so id "b42" yields
            // "/composite/v1/batch/delete/b42".
            string path = "/composite/v1/batch/delete/{id}";
            if (pathParams.id == null) {
                Debug.LogError("deleteCommandsBatch response failed: id request path param is required");
                return;
            }
            path = path.Replace("{id}", pathParams.id);
            string querystring = "";
            var _query = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams) {
                _query.Add(string.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (_query.Count > 0) {
                querystring = "?" + String.Join("&", _query.ToArray());
            }

            // Issued with SeamRequest.delete, with no body and no session token.
            SeamMonobehavior.RunCoroutine(SeamRequest.delete(seamClient, path + querystring, 3, (seamResponse) => {
                DeleteCommandsBatchResult result = new DeleteCommandsBatchResult();
                 result.SeamResponse = seamResponse;
                 switch (seamResponse.ResponseCode) 
                 {
                     // Default-only switch, as in postRegisterService: every status is handed to
                     // the callback unparsed and unlogged, so the caller decides what counts as a
                     // successful delete.
                     default:
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                 }
            
             }));
         }

         /// <param name="pathParams">Path Parameters</param>  
         public void deleteCommandsBatch(DeleteCommandsBatchPathObject pathParams, Action<DeleteCommandsBatchResult> callback = null)
         {
            // Forwards with an empty query; a null id in pathParams still aborts without a
            // callback.
            deleteCommandsBatch(pathParams, new Dictionary<string, string>{}, callback);
         }

         /// <param name="pathParams">Path Parameters</param>
        /// <param name="sessionToken">Authentication Token</param>
        /// <param name="queryParams">Enables override of any standard HTTP querystring parameters not otherwise defined in the callback function</param>
         public void getEndpointByName(GetEndpointByNamePathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetEndpointByNameResult> callback = null)
         {
            // Two placeholders are filled in order: name is checked and replaced first, then
            // service. For example, name "login" and service "auth" give
            // "/composite/v1/endpoint/login/auth".
            string path = "/composite/v1/endpoint/{name}/{service}";
            if (pathParams.name == null) {
                Debug.LogError("getEndpointByName response failed: name request path param is required");
                return;
            }
            path = path.Replace("{name}", pathParams.name);
            // A null service still aborts even though name has already been substituted. The
            // partly built path is dropped, and as with a missing name, no request is sent and no
            // callback fires.
            if (pathParams.service == null) {
                Debug.LogError("getEndpointByName response failed: service request path param is required");
                return;
            }
            path = path.Replace("{service}", pathParams.service);
            string querystring = "";
            var _query = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams) {
                _query.Add(string.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (_query.Count > 0) {
                querystring = "?" + String.Join("&", _query.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + querystring, sessionToken, 2, (seamResponse) => {
                GetEndpointByNameResult result = new GetEndpointByNameResult();
                 result.SeamResponse = seamResponse;
                 switch (seamResponse.ResponseCode) 
                 {
                    // On Ok the body is read as the endpoint model; other statuses are logged and
                    // passed on without it.
                    case SeamHttpStatusCodes.Ok:
                        result.CompositeV1RemoteServiceEndpointModel = JsonHelpers.AutoDeserialize<CompositeV1RemoteServiceEndpointModel>(seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                     default:
                         Debug.LogError("getEndpointByName response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                 }
            
             }));
         }

         /// <param name="pathParams">Path Parameters</param>
        /// <param name="queryParams">Enables override of any standard HTTP querystring parameters not otherwise defined in the callback function</param>
         public void getEndpointByName(GetEndpointByNamePathObject pathParams, Dictionary<string, string> queryParams, Action<GetEndpointByNameResult> callback = null)
         {
            // Tokenless twin of the overload above, with identical path checks. Only the request
            // call and the absence of failure logging differ.
            string path = "/composite/v1/endpoint/{name}/{service}";
            if (pathParams.name == null) {
                Debug.LogError("getEndpointByName response failed: name request path param is required");
                return;
            }
            path = path.Replace("{name}", pathParams.name);
            if (pathParams.service == null) {
                Debug.LogError("getEndpointByName response failed: service request path param is required");
                return;
            }
            path = path.Replace("{service}", pathParams.service);
            string querystring = "";
            var _query = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams) {
                _query.Add(string.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (_query.Count > 0) {
                querystring = "?" + String.Join("&", _query.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + querystring, 3, (seamResponse) => {
                GetEndpointByNameResult result = new GetEndpointByNameResult();
                 result.SeamResponse = seamResponse;
                 switch (seamResponse.ResponseCode) 
                 {
                    case SeamHttpStatusCodes.Ok:
                        result.CompositeV1RemoteServiceEndpointModel = JsonHelpers.AutoDeserialize<CompositeV1RemoteServiceEndpointModel>(seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                     default:
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                 }
            
             }));
         }

         /// <param name="pathParams">Path Parameters</param>  
         public void getEndpointByName(GetEndpointByNamePathObject pathParams, Action<GetEndpointByNameResult> callback = null)
         {
            // Forwards to the tokenless full overload with an empty query.
            getEndpointByName(pathParams, new Dictionary<string, string>{}, callback);
         }

         /// <param name="pathParams">Path Parameters</param>
        /// <param name="sessionToken">Authentication Token</param>  
         public void getEndpointByName(GetEndpointByNamePathObject pathParams, string sessionToken, Action<GetEndpointByNameResult> callback = null)
         {
            // Forwards to the token overload with an empty query, so failures there are logged.
            getEndpointByName(pathParams, sessionToken, new Dictionary<string, string>{}, callback);
         }

         /// <param name="pathParams">Path Parameters</param>
        /// <param name="sessionToken">Authentication Token</param>
        /// <param name="queryParams">Enables override of any standard HTTP querystring parameters not otherwise defined in the callback function</param>
         public void getModelByName(GetModelByNamePathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetModelByNameResult> callback = null)
         {
            // Same two-placeholder scheme as getEndpointByName, but under /model/. Because the
            // method returns at the first missing value, a null name is the one reported even when
            // service is also null.
            string path = "/composite/v1/model/{name}/{service}";
            if (pathParams.name == null) {
                Debug.LogError("getModelByName response failed: name request path param is required");
                return;
            }
            path = path.Replace("{name}", pathParams.name);
            if (pathParams.service == null) {
                Debug.LogError("getModelByName response failed: service request path param is required");
                return;
            }
            path = path.Replace("{service}", pathParams.service);
            string querystring = "";
            var _query = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams) {
                _query.Add(string.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (_query.Count > 0) {
                querystring = "?" + String.Join("&", _query.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + querystring, sessionToken, 2, (seamResponse) => {
                GetModelByNameResult result = new GetModelByNameResult();
                 result.SeamResponse = seamResponse;
                 switch (seamResponse.ResponseCode) 
                 {
                    case SeamHttpStatusCodes.Ok:
                        // Only on Ok is the body parsed into the result's model property; the
                        // callback fires on every status.
                        result.CompositeV1RemoteServiceModelModel = JsonHelpers.AutoDeserialize<CompositeV1RemoteServiceModelModel>(seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                     default:
                         Debug.LogError("getModelByName response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                 }
            
             }));
         }

         /// <param name="pathParams">Path Parameters</param>
        /// <param name="queryParams">Enables override of any standard HTTP querystring parameters not otherwise defined in the callback function</param>
         public void getModelByName(GetModelByNamePathObject pathParams, Dictionary<string, string> queryParams, Action<GetModelByNameResult> callback = null)
         {
            // Tokenless twin with the same checks; failures reach the callback without being
            // logged.
            string path = "/composite/v1/model/{name}/{service}";
            if (pathParams.name == null) {
                Debug.LogError("getModelByName response failed: name request path param is required");
                return;
            }
            path = path.Replace("{name}", pathParams.name);
            if (pathParams.service == null) {
                Debug.LogError("getModelByName response failed: service request path param is required");
                return;
            }
            path = path.Replace("{service}", pathParams.service);
            string querystring = "";
            var _query = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams) {
                _query.Add(string.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (_query.Count > 0) {
                querystring = "?" + String.Join("&", _query.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + querystring, 3, (seamResponse) => {
                GetModelByNameResult result = new GetModelByNameResult();
                 result.SeamResponse = seamResponse;
                 switch (seamResponse.ResponseCode) 
                 {
                    case SeamHttpStatusCodes.Ok:
                        result.CompositeV1RemoteServiceModelModel = JsonHelpers.AutoDeserialize<CompositeV1RemoteServiceModelModel>(seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                     default:
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                 }
            
             }));
         }

         /// <param name="pathParams">Path Parameters</param>  
         public void getModelByName(GetModelByNamePathObject pathParams, Action<GetModelByNameResult> callback = null)
         {
            // Forwards to the tokenless full overload with an empty query.
            getModelByName(pathParams, new Dictionary<string, string>{}, callback);
         }

         /// <param name="pathParams">Path Parameters</param>
        /// <param name="sessionToken">Authentication Token</param>  
         public void getModelByName(GetModelByNamePathObject pathParams, string sessionToken, Action<GetModelByNameResult> callback = null)
         {
            // Forwards to the token overload with an empty query.
            getModelByName(pathParams, sessionToken, new Dictionary<string, string>{}, callback);
         }

        /// <param name="queryParams">Enables override of any standard HTTP querystring parameters not otherwise defined in the callback function</param>
         public void searchCommandsBatch(Dictionary<string, string> queryParams, Action<SearchCommandsBatchResult> callback = null)
         {
            // Same path as postCommandsBatchExecute, but reached with GET. The search itself
            // travels in the required "query" parameter instead of a body.
            string path = "/composite/v1/batch/execute";
            string querystring = "";
            var _query = new List<string>();
            // The presence check runs before any encoding: a missing "query" key logs and returns
            // with no request and no callback. Only the key's presence is checked, so a null value
            // for it still passes here and then throws in EscapeDataString. A null queryParams
            // throws on ContainsKey.
            if (!queryParams.ContainsKey("query")) {
                Debug.LogError("searchCommandsBatch response failed: query request querystring param is required");
                return;
            }
            // Every entry, including "query", goes into the query string, so {"query":"a b"}
            // yields "?query=a%20b".
            foreach (KeyValuePair<string, string> pair in queryParams) {
                _query.Add(string.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (_query.Count > 0) {
                querystring = "?" + String.Join("&", _query.ToArray());
            }

            // This method has no overload that takes a session token, so the search is always sent
            // through the tokenless SeamRequest.get.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + querystring, 3, (seamResponse) => {
                SearchCommandsBatchResult result = new SearchCommandsBatchResult();
                 result.SeamResponse = seamResponse;
                 switch (seamResponse.ResponseCode) 
                 {
                    case SeamHttpStatusCodes.Ok:
                        // On Ok the body is parsed into the batch search model; other statuses are
                        // logged and the callback gets the result without that model.
                        result.CompositeV1CommandBatchSearchModel = JsonHelpers.AutoDeserialize<CompositeV1CommandBatchSearchModel>(seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                     default:
                         Debug.LogError("searchCommandsBatch response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                 }
            
             }));
         }

        /// <param name="queryParams">Enables override of any standard HTTP querystring parameters not otherwise defined in the callback function</param>
         public void searchRemoteServicesBatch(Dictionary<string, string> queryParams, Action<SearchRemoteServicesBatchResult> callback = null)
         {
            // Mirrors searchCommandsBatch for remote services: a GET on the services path with the
            // same mandatory "query" key.
            string path = "/composite/v1/services/execute";
            string querystring = "";
            var _query = new List<string>();
            // Same guard: without a "query" key nothing is sent and the callback is never called.
            if (!queryParams.ContainsKey("query")) {
                Debug.LogError("searchRemoteServicesBatch response failed: query request querystring param is required");
                return;
            }
            foreach (KeyValuePair<string, string> pair in queryParams) {
                _query.Add(string.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (_query.Count > 0) {
                querystring = "?" + String.Join("&", _query.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + querystring, 3, (seamResponse) => {
                SearchRemoteServicesBatchResult result = new SearchRemoteServicesBatchResult();
                 result.SeamResponse = seamResponse;
                 switch (seamResponse.ResponseCode) 
                 {
                    case SeamHttpStatusCodes.Ok:
                        // On Ok the body is parsed into the remote-service search model; any other
                        // status leaves it unassigned.
                        result.CompositeV1RemoteServiceSearchModel = JsonHelpers.AutoDeserialize<CompositeV1RemoteServiceSearchModel>(seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                     default:
                         Debug.LogError("searchRemoteServicesBatch response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                 }
            
             }));
         }

        /// <param name="sessionToken">Authentication Token</param>
        /// <param name="queryParams">Enables override of any standard HTTP querystring parameters not otherwise defined in the callback function</param>
         public void postCommandsBatchExecute(CompositeV1CommandExecuteBatchModel compositeV1CommandExecuteBatchModel, string sessionToken, Dictionary<string, string> queryParams, Action<PostCommandsBatchExecuteResult> callback = null)
         {
            // Posts to the same path that searchCommandsBatch reads with GET; the two calls differ
            // by HTTP method and by having a body.
            string path = "/composite/v1/batch/execute";
            string querystring = "";
            var _query = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams) {
                _query.Add(string.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (_query.Count > 0) {
                querystring = "?" + String.Join("&", _query.ToArray());
            }

            // Like the token variant of postCommandsExecute, this passes sessionToken to
            // SeamRequest.post after the content type. It is also the only call here that passes
            // 4.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + querystring, JsonHelpers.Serialize(compositeV1CommandExecuteBatchModel).ToString(), "application/json", sessionToken, 4, (seamResponse) => {
                PostCommandsBatchExecuteResult result = new PostCommandsBatchExecuteResult();
                 result.SeamResponse = seamResponse;
                 switch (seamResponse.ResponseCode) 
                 {
                    case SeamHttpStatusCodes.Ok:
                        // A successful run returns the same commands-result model type that
                        // postCommandsExecute returns.
                        result.CompositeV1CommandsResultModel = JsonHelpers.AutoDeserialize<CompositeV1CommandsResultModel>(seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                     default:
                         Debug.LogError("postCommandsBatchExecute response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                 }
            
             }));
         }

        /// <param name="sessionToken">Authentication Token</param>  
         public void postCommandsBatchExecute(CompositeV1CommandExecuteBatchModel compositeV1CommandExecuteBatchModel, string sessionToken, Action<PostCommandsBatchExecuteResult> callback = null)
         {
            // Batch execution has no tokenless overload, so a session token argument is always
            // supplied, though a null one is not rejected here.
            postCommandsBatchExecute(compositeV1CommandExecuteBatchModel, sessionToken, new Dictionary<string, string>{}, callback);
         }

        /// <param name="sessionToken">Authentication Token</param>
        /// <param name="queryParams">Enables override of any standard HTTP querystring parameters not otherwise defined in the callback function</param>
         public void postCommandsExecute(CompositeV1CommandsModel compositeV1CommandsModel, string sessionToken, Dictionary<string, string> queryParams, Action<PostCommandsExecuteResult> callback = null)
         {
            // Posts a commands model directly to /composite/v1/execute, unlike
            // postCommandsBatchExecute, which posts an execute-batch model to the batch path.
            string path = "/composite/v1/execute";
            string querystring = "";
            var _query = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams) {
                _query.Add(string.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (_query.Count > 0) {
                querystring = "?" + String.Join("&", _query.ToArray());
            }

            // Token variant: the body and token go together in one POST, and failures are logged
            // in the default arm below.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + querystring, JsonHelpers.Serialize(compositeV1CommandsModel).ToString(), "application/json", sessionToken, 2, (seamResponse) => {
                PostCommandsExecuteResult result = new PostCommandsExecuteResult();
                 result.SeamResponse = seamResponse;
                 switch (seamResponse.ResponseCode) 
                 {
                    case SeamHttpStatusCodes.Ok:
                        // On Ok the body is parsed into the commands-result model; other statuses
                        // reach the callback without it.
                        result.CompositeV1CommandsResultModel = JsonHelpers.AutoDeserialize<CompositeV1CommandsResultModel>(seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                     default:
                         Debug.LogError("postCommandsExecute response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                 }
            
             }));
         }

        /// <param name="queryParams">Enables override of any standard HTTP querystring parameters not otherwise defined in the callback function</param>
         public void postCommandsExecute(CompositeV1CommandsModel compositeV1CommandsModel, Dictionary<string, string> queryParams, Action<PostCommandsExecuteResult> callback = null)
         {
            // Tokenless full overload: same path and body, no token, and failures are passed to
            // the callback without logging.
            string path = "/composite/v1/execute";
            string querystring = "";
            var _query = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams) {
                _query.Add(string.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (_query.Count > 0) {
                querystring = "?" + String.Join("&", _query.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + querystring, JsonHelpers.Serialize(compositeV1CommandsModel).ToString(), "application/json", 3, (seamResponse) => {
                PostCommandsExecuteResult result = new PostCommandsExecuteResult();
                 result.SeamResponse = seamResponse;
                 switch (seamResponse.ResponseCode) 
                 {
                    case SeamHttpStatusCodes.Ok:
                        result.CompositeV1CommandsResultModel = JsonHelpers.AutoDeserialize<CompositeV1CommandsResultModel>(seamResponse.Json);
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                     default:
                         if (callback != null) {
                            callback(result);
                         }
                         break;
                 }
            
             }));
         }

         /// <summary>
         /// Forwards to the tokenless overload with an empty query dictionary.
         /// </summary>
         public void postCommandsExecute(CompositeV1CommandsModel compositeV1CommandsModel, Action<PostCommandsExecuteResult> callback = null)
         {
            postCommandsExecute(compositeV1CommandsModel, new Dictionary<string, string>{}, callback);
         }

        /// <param name="sessionToken">Authentication Token</param>  
         public void postCommandsExecute(CompositeV1CommandsModel compositeV1CommandsModel, string sessionToken, Action<PostCommandsExecuteResult> callback = null)
         {
            // Forwards to the token overload with an empty query, so failed responses there are
            // logged before the callback runs.
            postCommandsExecute(compositeV1CommandsModel, sessionToken, new Dictionary<string, string>{}, callback);
         }

    }


}
