/*
 * Wraps a SeamClient to call the promotions REST endpoints. Each full method builds its path,
 * appends percent-escaped query parameters, serializes any body model to JSON, and passes a
 * SeamRequest to SeamMonobehavior.RunCoroutine together with a response lambda. That lambda wraps
 * the SeamResponse in an operation-specific result and deserializes the JSON into the matching
 * model only on the expected status. Once a request has been sent, the result is always handed to
 * the callback when one is given, and most failures are also logged. Shorter overloads forward to
 * the full ones with an empty query dictionary, and SeamPromotionsClientBuilder creates the
 * wrapped SeamClient.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using Seam.SDK.Utils.Net;
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;
using Seam.SDK.promotions.Result;
using Seam.SDK.promotions.Request;
using Seam.SDK.promotions.Path;
using Seam.SDK.promotions.Model;

namespace Seam.SDK.promotions
{
    /// <summary>
    /// Holds no state besides the SeamClient given at construction, and every operation reuses that
    /// one client for its request.
    /// </summary>
    public class SeamPromotionsClient : SeamPromotions
    {
        /// <summary>
        /// The shared client reference passed to every SeamRequest call below. OperateAsMaster also
        /// writes through to it.
        /// </summary>
        SeamClient seamClient;

        /// <summary>
        /// Stores the reference as given, with no null check, so a null client causes a failure
        /// only later, when it is first used.
        /// </summary>
        public SeamPromotionsClient(SeamClient seamClient)
        {
            this.seamClient = seamClient;
        }

        /// <summary>
        /// This property is write-only. It sets the flag directly on the wrapped SeamClient, so the
        /// change also applies to any other code that holds the same client object.
        /// </summary>
        public bool OperateAsMaster
        {
            set
            {
                seamClient.OperateAsMaster = value;
            }
        }

        /// <summary>
        /// Shortcut for creating a SeamPromotionsClientBuilder. The builder's overloads decide
        /// which region, endpoint and secrets the new client uses.
        /// </summary>
        public static SeamPromotionsClientBuilder Builder() {
            return new SeamPromotionsClientBuilder();
        }

        
        /// <summary>
        /// The "createPromotion" method
        /// </summary>
        /// <param name="promotionV1PromotionModel">The request body model for the "createPromotion" method</param>
        /// <param name="queryParams">Query string key-value pairs</param>
        /// <param name="callback">Callback with the result of the "createPromotion" method</param>
        public void createPromotion(PromotionV1PromotionModel promotionV1PromotionModel, Dictionary<string, string> queryParams, Action<CreatePromotionResult> callback = null) {

            string path = "/promotions/v1/promotions";
            string querystring = "";

            List<string> querystrings = new List<string>();
            // Each key and value is escaped with Uri.EscapeDataString, so {"name":"a b"} becomes
            // name=a%20b. A null queryParams throws at this foreach, and a null value throws
            // ArgumentNullException in EscapeDataString, both before any request is sent.
            foreach(KeyValuePair<string, string> qParam in queryParams) {
                querystrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(qParam.Key), Uri.EscapeDataString(qParam.Value)));
            }
            // Pairs are joined with & in the dictionary's enumeration order. An empty dictionary
            // leaves querystring empty, so no bare ? is appended to the path.
            if(querystrings.Count > 0) { querystring = "?" + string.Join("&", querystrings.ToArray()); }

            // The request is a POST without a session token, and its body is the promotion model
            // serialized by JsonHelpers and sent as application/json. Because this method returns
            // void, the result reaches the caller only through the callback.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(this.seamClient, path + querystring, JsonHelpers.Serialize(promotionV1PromotionModel).ToString(), "application/json", 3, (seamResponse) => {
                CreatePromotionResult result = new CreatePromotionResult();
                result.SeamResponse = seamResponse;

                switch(seamResponse.ResponseCode)
                {
                    // Only 201 counts as success here. Every other code, including 200, falls
                    // through to default, which leaves PromotionV1PromotionModel null.
                    case 201:
                        result.PromotionV1PromotionModel = JsonHelpers.AutoDeserialize<PromotionV1PromotionModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    // Failures still invoke the callback. Callers must therefore check
                    // result.SeamResponse.ResponseCode or the null model, instead of assuming the
                    // callback fires only on success.
                    default:
UnityEngine.Debug.LogError("createPromotion response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        } 
       
        /// <summary>
        /// The "createPromotion" method
        /// </summary>
        /// <param name="promotionV1PromotionModel">The request body model for the "createPromotion" method</param>
        /// <param name="callback">Callback with the result of the "createPromotion" method</param>
        public void createPromotion(PromotionV1PromotionModel promotionV1PromotionModel, Action<CreatePromotionResult> callback = null) {
            // Passes a new empty dictionary, so the full overload has something to loop over and
            // adds no query string.
            this.createPromotion(promotionV1PromotionModel, new Dictionary<string, string>(), callback);
        } 


        /// <summary>
        /// The "searchPromotion" method
        /// </summary>
        /// <param name="queryParams">Query string key-value pairs</param>
        /// <param name="callback">Callback with the result of the "searchPromotion" method</param>
        public void searchPromotion(Dictionary<string, string> queryParams, Action<SearchPromotionResult> callback = null) {

            string path = "/promotions/v1/promotions/search";
            string querystring = "";

            List<string> querystrings = new List<string>();
        // Both limit and skip must be present as keys, though their values are not checked. limit
        // is tested first, so when both keys are missing only the limit error is logged. Either
        // missing key makes the method return without a request and without calling the callback.
        // A null queryParams throws here.
        if(!queryParams.ContainsKey("limit"))
			{
				UnityEngine.Debug.LogError("searchPromotion response failed: limit request querystring param is required");
				return;
			}
    
        if(!queryParams.ContainsKey("skip"))
			{
				UnityEngine.Debug.LogError("searchPromotion response failed: skip request querystring param is required");
				return;
			}
    
            // With {"skip":"0","limit":"10"} enumerated in that order, this loop and the join
            // below produce /promotions/v1/promotions/search?skip=0&limit=10.
            foreach(KeyValuePair<string, string> qParam in queryParams) {
                querystrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(qParam.Key), Uri.EscapeDataString(qParam.Value)));
            }
            if(querystrings.Count > 0) { querystring = "?" + string.Join("&", querystrings.ToArray()); }

            // Search is a GET that sends no session token, unlike currentPromotion, which also
            // uses GET.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, path + querystring, 3, (seamResponse) => {
                SearchPromotionResult result = new SearchPromotionResult();
                result.SeamResponse = seamResponse;

                switch(seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // On a 200 response the JSON fills the paging fields and the data list.
                        // Any other code leaves PromotionV1PromotionSearchModel null.
                        result.PromotionV1PromotionSearchModel = JsonHelpers.AutoDeserialize<PromotionV1PromotionSearchModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
UnityEngine.Debug.LogError("searchPromotion response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }


        /// <summary>
        /// The "currentPromotion" method
        /// </summary>
        /// <param name="sessionToken">Player session token</param>
        /// <param name="queryParams">Query string key-value pairs</param>
        /// <param name="callback">Callback with the result of the "currentPromotion" method</param>
        public void currentPromotion(string sessionToken, Dictionary<string, string> queryParams, Action<CurrentPromotionResult> callback = null) {

            // This method builds the same query string as createPromotion but has no required
            // keys, so an empty dictionary requests the path with no query string.
            string path = "/promotions/v1/promotions/current";
            string querystring = "";

            List<string> querystrings = new List<string>();
            foreach(KeyValuePair<string, string> qParam in queryParams) {
                querystrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(qParam.Key), Uri.EscapeDataString(qParam.Value)));
            }
            if(querystrings.Count > 0) { querystring = "?" + string.Join("&", querystrings.ToArray()); }

            // sessionToken is passed to SeamRequest.get without any check here, so a null or empty
            // token reaches SeamRequest as it is.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, path + querystring, sessionToken, 2, (seamResponse) => {
                CurrentPromotionResult result = new CurrentPromotionResult();
                result.SeamResponse = seamResponse;

                switch(seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // The response is deserialized into a list subclass, so the caller can
                        // iterate the result's PromotionV1CurrentPromotionsModel directly once it
                        // is non-null.
                        result.PromotionV1CurrentPromotionsModel = JsonHelpers.AutoDeserialize<PromotionV1CurrentPromotionsModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
UnityEngine.Debug.LogError("currentPromotion response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }


        /// <summary>
        /// The "applyCurrentPromotions" method
        /// </summary>
        /// <param name="promotionV1DocsToPromoteModel">The request body model for the "applyCurrentPromotions" method</param>
        /// <param name="sessionToken">Player session token</param>
        /// <param name="queryParams">Query string key-value pairs</param>
        /// <param name="callback">Callback with the result of the "applyCurrentPromotions" method</param>
        public void applyCurrentPromotions(PromotionV1DocsToPromoteModel promotionV1DocsToPromoteModel, string sessionToken, Dictionary<string, string> queryParams, Action<ApplyCurrentPromotionsResult> callback = null) {

            string path = "/promotions/v1/promotions/apply";
            string querystring = "";

            List<string> querystrings = new List<string>();
            foreach(KeyValuePair<string, string> qParam in queryParams) {
                querystrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(qParam.Key), Uri.EscapeDataString(qParam.Value)));
            }
            if(querystrings.Count > 0) { querystring = "?" + string.Join("&", querystrings.ToArray()); }

            // The request is a POST whose body is the serialized list of documents, and it carries
            // the session token. It is the only body-carrying call here that also sends a token,
            // apart from applyPromotion.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(this.seamClient, path + querystring, JsonHelpers.Serialize(promotionV1DocsToPromoteModel).ToString(), "application/json", sessionToken, 2, (seamResponse) => {
                ApplyCurrentPromotionsResult result = new ApplyCurrentPromotionsResult();
                result.SeamResponse = seamResponse;

                switch(seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // Success is 200, not the 201 that createPromotion expects. The promoted
                        // documents come back as a list of string-keyed dictionaries.
                        result.PromotionV1PromotedDocsModel = JsonHelpers.AutoDeserialize<PromotionV1PromotedDocsModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
UnityEngine.Debug.LogError("applyCurrentPromotions response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        } 



        /// <summary>
        /// The "applyPromotion" method
        /// </summary>
        /// <param name="promotionV1DocsToPromoteModel">The request body model for the "applyPromotion" method</param>
        /// <param name="pathParams">The path parameters for the "applyPromotion" method</param>
        /// <param name="sessionToken">Player session token</param>
        /// <param name="queryParams">Query string key-value pairs</param>
        /// <param name="callback">Callback with the result of the "applyPromotion" method</param>
        public void applyPromotion(PromotionV1DocsToPromoteModel promotionV1DocsToPromoteModel, ApplyPromotionPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<ApplyPromotionResult> callback = null) {

            string path = "/promotions/v1/promotions/{id}/apply";

			// Only null is rejected. An empty id passes and yields
			// /promotions/v1/promotions//apply. A null pathParams throws a NullReferenceException
			// here instead of logging, and a null id returns without calling the callback.
			if(pathParams.id == null)
			{
				UnityEngine.Debug.LogError("applyPromotion response failed: id request path param is required");
				return;
			}
    
            // Replace substitutes the id for every {id} in the template. For id "abc" the path
            // becomes /promotions/v1/promotions/abc/apply, and the query string is appended after
            // that.
            path = path.Replace("{id}", pathParams.id);

            string querystring = "";

            List<string> querystrings = new List<string>();
            foreach(KeyValuePair<string, string> qParam in queryParams) {
                querystrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(qParam.Key), Uri.EscapeDataString(qParam.Value)));
            }
            if(querystrings.Count > 0) { querystring = "?" + string.Join("&", querystrings.ToArray()); }

            // The request mirrors applyCurrentPromotions, with the same body type, session token
            // and 200 success code, but targets a single promotion by id.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(this.seamClient, path + querystring, JsonHelpers.Serialize(promotionV1DocsToPromoteModel).ToString(), "application/json", sessionToken, 2, (seamResponse) => {
                ApplyPromotionResult result = new ApplyPromotionResult();
                result.SeamResponse = seamResponse;

                switch(seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.PromotionV1PromotedDocsModel = JsonHelpers.AutoDeserialize<PromotionV1PromotedDocsModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
UnityEngine.Debug.LogError("applyPromotion response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        } 
       
        /// <summary>
        /// The "applyPromotion" method
        /// </summary>
        /// <param name="promotionV1DocsToPromoteModel">The request body model for the "applyPromotion" method</param>
        /// <param name="pathParams">The path parameters for the "applyPromotion" method</param>
        /// <param name="sessionToken">Player session token</param>
        /// <param name="callback">Callback with the result of the "applyPromotion" method</param>
        public void applyPromotion(PromotionV1DocsToPromoteModel promotionV1DocsToPromoteModel, ApplyPromotionPathObject pathParams, string sessionToken, Action<ApplyPromotionResult> callback = null) {
            // Forwards to the full overload with an empty dictionary, so no query string is added.
            this.applyPromotion(promotionV1DocsToPromoteModel, pathParams, sessionToken, new Dictionary<string, string>(), callback);
        } 


        /// <summary>
        /// The "readPromotion" method
        /// </summary>
        /// <param name="pathParams">The path parameters for the "readPromotion" method</param>
        /// <param name="sessionToken">Player session token</param>
        /// <param name="queryParams">Query string key-value pairs</param>
        /// <param name="callback">Callback with the result of the "readPromotion" method</param>
        public void readPromotion(ReadPromotionPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<ReadPromotionResult> callback = null) {

            string path = "/promotions/v1/promotions/{id}";

			// This overload is the one that carries a session token. The null-id rule is the same
			// as in applyPromotion: only null is rejected, and the method then returns without
			// calling the callback.
			if(pathParams.id == null)
			{
				UnityEngine.Debug.LogError("readPromotion response failed: id request path param is required");
				return;
			}
    
            path = path.Replace("{id}", pathParams.id);

            string querystring = "";

            List<string> querystrings = new List<string>();
            foreach(KeyValuePair<string, string> qParam in queryParams) {
                querystrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(qParam.Key), Uri.EscapeDataString(qParam.Value)));
            }
            if(querystrings.Count > 0) { querystring = "?" + string.Join("&", querystrings.ToArray()); }

            // Sends a GET with the session token. The call passes a different trailing number to
            // SeamRequest.get than the token-less overload below does.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, path + querystring, sessionToken, 2, (seamResponse) => {
                ReadPromotionResult result = new ReadPromotionResult();
                result.SeamResponse = seamResponse;

                switch(seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.PromotionV1PromotionModel = JsonHelpers.AutoDeserialize<PromotionV1PromotionModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
UnityEngine.Debug.LogError("readPromotion response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        } 
       
        /// <summary>
        /// The "readPromotion" method
        /// </summary>
        /// <param name="pathParams">The path parameters for the "readPromotion" method</param>
        /// <param name="queryParams">Query string key-value pairs</param>
        /// <param name="callback">Callback with the result of the "readPromotion" method</param>
        public void readPromotion(ReadPromotionPathObject pathParams, Dictionary<string, string> queryParams, Action<ReadPromotionResult> callback = null) {

            // This overload sends no session token. It is reached through
            // readPromotion(pathParams, queryParams) and readPromotion(pathParams, callback).
            string path = "/promotions/v1/promotions/{id}";

 if(pathParams.id == null)
			{
				UnityEngine.Debug.LogError("readPromotion response failed: id request path param is required");
				return;
			}
    
            path = path.Replace("{id}", pathParams.id);

            string querystring = "";

            List<string> querystrings = new List<string>();
            foreach(KeyValuePair<string, string> qParam in queryParams) {
                querystrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(qParam.Key), Uri.EscapeDataString(qParam.Value)));
            }
            if(querystrings.Count > 0) { querystring = "?" + string.Join("&", querystrings.ToArray()); }

            // This request matches the token overload's, except that SeamRequest.get receives no
            // session token.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(this.seamClient, path + querystring, 3, (seamResponse) => {
                ReadPromotionResult result = new ReadPromotionResult();
                result.SeamResponse = seamResponse;

                switch(seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.PromotionV1PromotionModel = JsonHelpers.AutoDeserialize<PromotionV1PromotionModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    // This default branch writes no log entry, so a failed token-less read shows
                    // only in result.SeamResponse and the null model.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }       
       
        /// <summary>
        /// The "readPromotion" method
        /// </summary>
        /// <param name="pathParams">The path parameters for the "readPromotion" method</param>
        /// <param name="callback">Callback with the result of the "readPromotion" method</param>
        public void readPromotion(ReadPromotionPathObject pathParams, Action<ReadPromotionResult> callback = null) {
            // Overload resolution picks the token-less overload here, because a Dictionary cannot
            // convert to the string sessionToken parameter.
            this.readPromotion(pathParams, new Dictionary<string, string>(), callback);
        } 

        /// <summary>
        /// The "readPromotion" method
        /// </summary>
        /// <param name="pathParams">The path parameters for the "readPromotion" method</param>
        /// <param name="sessionToken">Player session token</param>
        /// <param name="callback">Callback with the result of the "readPromotion" method</param>
        public void readPromotion(ReadPromotionPathObject pathParams, string sessionToken, Action<ReadPromotionResult> callback = null) {
            // Passing sessionToken with an empty dictionary selects the four-parameter overload
            // that sends the token.
            this.readPromotion(pathParams, sessionToken, new Dictionary<string, string>(), callback);
        } 

        /// <summary>
        /// The "updatePromotion" method
        /// </summary>
        /// <param name="promotionV1PromotionModel">The request body model for the "updatePromotion" method</param>
        /// <param name="pathParams">The path parameters for the "updatePromotion" method</param>
        /// <param name="queryParams">Query string key-value pairs</param>
        /// <param name="callback">Callback with the result of the "updatePromotion" method</param>
        public void updatePromotion(PromotionV1PromotionModel promotionV1PromotionModel, UpdatePromotionPathObject pathParams, Dictionary<string, string> queryParams, Action<UpdatePromotionResult> callback = null) {

            string path = "/promotions/v1/promotions/{id}";

			// The null-id rule is the same as in applyPromotion: an empty id passes the check,
			// while a null id logs and returns without a request or callback.
			if(pathParams.id == null)
			{
				UnityEngine.Debug.LogError("updatePromotion response failed: id request path param is required");
				return;
			}
    
            path = path.Replace("{id}", pathParams.id);

            string querystring = "";

            List<string> querystrings = new List<string>();
            foreach(KeyValuePair<string, string> qParam in queryParams) {
                querystrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(qParam.Key), Uri.EscapeDataString(qParam.Value)));
            }
            if(querystrings.Count > 0) { querystring = "?" + string.Join("&", querystrings.ToArray()); }

            // The request is a PUT with the serialized promotion as the JSON body and no session
            // token. The whole model, including default values such as enabled=false and
            // priority=0, is serialized into that body.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(this.seamClient, path + querystring, JsonHelpers.Serialize(promotionV1PromotionModel).ToString(), "application/json", 3, (seamResponse) => {
                UpdatePromotionResult result = new UpdatePromotionResult();
                result.SeamResponse = seamResponse;

                switch(seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // Success is 200, and the response is read back into a new
                        // PromotionV1PromotionModel. That model is separate from the object the
                        // caller passed in.
                        result.PromotionV1PromotionModel = JsonHelpers.AutoDeserialize<PromotionV1PromotionModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
UnityEngine.Debug.LogError("updatePromotion response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        } 
       
        /// <summary>
        /// The "updatePromotion" method
        /// </summary>
        /// <param name="promotionV1PromotionModel">The request body model for the "updatePromotion" method</param>
        /// <param name="pathParams">The path parameters for the "updatePromotion" method</param>
        /// <param name="callback">Callback with the result of the "updatePromotion" method</param>
        public void updatePromotion(PromotionV1PromotionModel promotionV1PromotionModel, UpdatePromotionPathObject pathParams, Action<UpdatePromotionResult> callback = null) {
            // Forwards to the full overload with an empty dictionary, so no query string is added.
            this.updatePromotion(promotionV1PromotionModel, pathParams, new Dictionary<string, string>(), callback);
        } 


        /// <summary>
        /// The "deletePromotion" method
        /// </summary>
        /// <param name="pathParams">The path parameters for the "deletePromotion" method</param>
        /// <param name="queryParams">Query string key-value pairs</param>
        /// <param name="callback">Callback with the result of the "deletePromotion" method</param>
        public void deletePromotion(DeletePromotionPathObject pathParams, Dictionary<string, string> queryParams, Action<DeletePromotionResult> callback = null) {

            string path = "/promotions/v1/promotions/{id}";

			if(pathParams.id == null)
			{
				UnityEngine.Debug.LogError("deletePromotion response failed: id request path param is required");
				return;
			}
    
            path = path.Replace("{id}", pathParams.id);

            string querystring = "";

            List<string> querystrings = new List<string>();
            foreach(KeyValuePair<string, string> qParam in queryParams) {
                querystrings.Add(string.Format("{0}={1}", Uri.EscapeDataString(qParam.Key), Uri.EscapeDataString(qParam.Value)));
            }
            if(querystrings.Count > 0) { querystring = "?" + string.Join("&", querystrings.ToArray()); }

            // The request is a DELETE with no body and no session token.
            SeamMonobehavior.RunCoroutine(SeamRequest.delete(this.seamClient, path + querystring, 3, (seamResponse) => {
                DeletePromotionResult result = new DeletePromotionResult();
                result.SeamResponse = seamResponse;

                switch(seamResponse.ResponseCode)
                {
                    // 204 marks success. Both branches only call the callback, because
                    // DeletePromotionResult has no model to fill. The default branch logs nothing,
                    // so callers tell success from failure only by
                    // result.SeamResponse.ResponseCode.
                    case 204:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }       
       
        /// <summary>
        /// The "deletePromotion" method
        /// </summary>
        /// <param name="pathParams">The path parameters for the "deletePromotion" method</param>
        /// <param name="callback">Callback with the result of the "deletePromotion" method</param>
        public void deletePromotion(DeletePromotionPathObject pathParams, Action<DeletePromotionResult> callback = null) {
            // Forwards to the full overload with an empty dictionary, so no query string is added.
            this.deletePromotion(pathParams, new Dictionary<string, string>(), callback);
        }
    }


    /// <summary>
    /// Each Build overload fills in the arguments it lacks and forwards to the next one, ending at
    /// the eight-argument Build, which creates and wraps the SeamClient.
    /// </summary>
    public class SeamPromotionsClientBuilder {
        /// <summary>
        /// These constants supply the defaults for Build() and Build(SeamOptions). The overloads
        /// that take explicit arguments ignore them.
        /// </summary>
        private const string REGION = "us-east-1";
        private const string STAGE = "integration";
        private const string END_POINT = "https://api-us-east-1.backend-dev.example";
        private const string APP_ID = "YOUR_APP_ID";
        private const string APP_SECRET = "YOUR_APP_SECRET";
        private const string USER_SECRET = "YOUR_USER_SECRET";
        private const string MASTER_SECRET = "";

        /// <summary>
        /// Uses a new SeamOptions instance together with every constant above.
        /// </summary>
        public SeamPromotionsClient Build() {
            return this.Build(new SeamOptions());
        }

        /// <summary>
        /// Passes MASTER_SECRET as masterSecret, whereas the seven-argument overload passes null.
        /// </summary>
        public SeamPromotionsClient Build(SeamOptions options) {
            return this.Build(REGION, STAGE, END_POINT, APP_ID, APP_SECRET, USER_SECRET, MASTER_SECRET, options);
        }
        /// <summary>
        /// Lets a caller supply its own settings without a master secret, by passing null to the
        /// full overload.
        /// </summary>
        public SeamPromotionsClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, SeamOptions options) {
            return this.Build(region, stage, endpoint, appId, appSecret, userSecret, null, options);
        }
        public SeamPromotionsClient Build(string region, string stage, string endpoint, string appId, string appSecret, string userSecret, string masterSecret, SeamOptions options) {
            // new Uri(endpoint) throws on a null or relative endpoint before any client is
            // created. The value returned by initializeWithOptions is the client that the new
            // SeamPromotionsClient wraps.
            var client = new SeamClient().initializeWithOptions(region, stage, new Uri(endpoint), appId, appSecret, userSecret, masterSecret, options);
            var helper = new SeamPromotionsClient(client);
            return helper;
        }
    }
}
