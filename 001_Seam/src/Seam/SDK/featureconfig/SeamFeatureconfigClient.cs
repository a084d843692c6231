/*
 * Wraps the featureconfig HTTP routes as callback-style methods over one shared SeamClient. Each
 * method builds its route, checks any required path or query parameter, escapes the query pairs
 * into a search string, and passes a SeamRequest coroutine tagged with the route's SecretType to
 * SeamMonobehavior.RunCoroutine; the method returns before any response arrives. The response
 * delegate wraps the SeamResponse in a typed result, parses the body only on the route's success
 * status, and calls the callback for every status. If a required parameter is missing, the method
 * instead logs an error and returns, with no request and no callback. Overloads without a query
 * dictionary pass an empty one.
 */
using Seam.SDK.Core;
using Seam.SDK.featureconfig.Model;
using Seam.SDK.featureconfig.Result;
using Seam.SDK.featureconfig.Path;
using Seam.SDK.Utils.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace Seam.SDK.featureconfig
{
    public class SeamFeatureconfigClient : SeamFeatureconfig
    {
        /// <summary>
        /// This is the client every request goes through. Only the constructor sets it, and the
        /// object is shared with anything else holding the same instance, so settings made on it,
        /// such as OperateAsMaster, reach those holders too.
        /// </summary>
        private SeamClient seamClient;

        //Set to true to use session-less requests using app+master authentication
        public bool OperateAsMaster
        {
            set
            {
                // The property is write-only, and the flag is stored on the shared SeamClient
                // rather than here, so it also applies to requests made by any other object
                // holding that SeamClient.
                seamClient.OperateAsMaster = value;
            }
        }
        public SeamFeatureconfigClient(SeamClient seamClient)
        {
            // Keeps the reference rather than a copy, so configuration done on seamClient before
            // or after this call applies to this client as well.
            this.seamClient = seamClient;
        }

        /**
         * Creates an instance of the client builder.
         */
        public static SeamFeatureconfigClientBuilder Builder()
        {
            return new SeamFeatureconfigClientBuilder();
        }

        /**
         * Includes API Setup.
         * 
         * Description: Determines if a user is granted access to SEAM.
         */
        public void setup(FeatureconfigV1ConfigRequestModel featureconfigV1ConfigRequestModel, Dictionary<string, string> queryParams, Action<SetupResult> callback = null)
        {
            string path = "/featureconfig/v1/setup";
            // Stays empty when queryParams has no entries, so the request goes to the bare path
            // with no trailing '?'.
            string search = "";
            List<string> queryParamsPairs = new List<string>();
            // Every key and value goes through Uri.EscapeDataString, so characters such as space
            // and & are percent-encoded; for example {"a b": "x&y"} becomes a%20b=x%26y. Pairs
            // follow the dictionary's enumeration order. A null value makes EscapeDataString
            // throw, and a null dictionary fails at this foreach.
            foreach (KeyValuePair<string, string> keyValuePair in queryParams)
            {
                queryParamsPairs.Add(string.Format("{0}={1}", Uri.EscapeDataString(keyValuePair.Key), Uri.EscapeDataString(keyValuePair.Value)));
            }
            if (queryParamsPairs.Count > 0)
            {
                // Pairs are joined with '&' behind a single '?'; two entries give, for example,
                // ?limit=10&skip=0.
                search = "?" + string.Join("&", queryParamsPairs.ToArray());
            }

            // Sends the model as a JSON string body with SeamWebRequest.CONTENT_TYPE under
            // SecretType.APP. RunCoroutine only starts the coroutine, so setup returns at once,
            // and the delegate below handles the SeamResponse it is later given.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + search, JsonHelpers.Serialize(featureconfigV1ConfigRequestModel).ToString(), SeamWebRequest.CONTENT_TYPE, (int)SecretType.APP, delegate (SeamResponse seamResponse)
            {
                // The result is built before the status check so that the raw SeamResponse reaches
                // the callback on failure as well as on success.
                var result = new SetupResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // Only Ok parses the body. For any other code
                        // FeatureconfigV1ConfigResponseModel stays null, so callers should test it
                        // or ResponseCode before reading the flags.
                        result.FeatureconfigV1ConfigResponseModel = JsonHelpers.AutoDeserialize<FeatureconfigV1ConfigResponseModel>(seamResponse.Json);
                        // With no callback the request still runs and a failure is still logged,
                        // but the result is discarded.
                        if (callback != null) callback(result);
                        break;
                    default:
                        // Failures are logged with the status and raw body, then passed to the
                        // callback anyway.
                        Debug.LogError("setup response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) callback(result);
                        break;
                }
            }));
        }
        public void setup(FeatureconfigV1ConfigRequestModel featureconfigV1ConfigRequestModel, Action<SetupResult> callback = null)
        {
            // An empty dictionary keeps the search string empty, giving a plain POST to
            // /featureconfig/v1/setup.
            setup(featureconfigV1ConfigRequestModel, new Dictionary<string, string>(), callback);
        }
        /**
         * Includes Create FeatureConfig.
         * 
         * Description: Purpose is to determine a user's access to a SEAM feature or some value based on their distribution rule.
         */
        public void createV2(FeatureConfigModel featureConfigModel, Dictionary<string, string> queryParams, Action<CreateV2Result> callback = null)
        {
            string path = "/featureconfig/v2/create";
            string search = "";
            List<string> queryParamsPairs = new List<string>();
            foreach (KeyValuePair<string, string> keyValuePair in queryParams)
            {
                queryParamsPairs.Add(string.Format("{0}={1}", Uri.EscapeDataString(keyValuePair.Key), Uri.EscapeDataString(keyValuePair.Value)));
            }
            if (queryParamsPairs.Count > 0)
            {
                search = "?" + string.Join("&", queryParamsPairs.ToArray());
            }

            // Creation is posted under SecretType.APP_MASTER, unlike setup and the context call,
            // which use SecretType.APP.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + search, JsonHelpers.Serialize(featureConfigModel).ToString(), SeamWebRequest.CONTENT_TYPE, (int)SecretType.APP_MASTER, delegate (SeamResponse seamResponse)
            {
                var result = new CreateV2Result();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Success here is 201 rather than Ok: a 200 reply falls to the default branch,
                    // is logged as a failure and leaves FeatureConfigModel null.
                    case 201:
                        result.FeatureConfigModel = JsonHelpers.AutoDeserialize<FeatureConfigModel>(seamResponse.Json);
                        if (callback != null) callback(result);
                        break;
                    default:
                        Debug.LogError("createV2 response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) callback(result);
                        break;
                }
            }));
        }
        public void createV2(FeatureConfigModel featureConfigModel, Action<CreateV2Result> callback = null)
        {
            // Posts the model with no query string.
            createV2(featureConfigModel, new Dictionary<string, string>(), callback);
        }
        /**
         * Includes Search FeatureConfig.
         * 
         * Description: Retrieve a list of features.
         */
        public void search(Dictionary<string, string> queryParams, Action<SearchResult> callback = null)
        {
            string path = "/featureconfig/v2/search";
            string search = "";
            List<string> queryParamsPairs = new List<string>();
            // limit and skip are only checked for presence, not parsed as numbers. If either is
            // missing, the method logs an error and returns before any request, and the callback
            // is never called, so a caller waiting on it gets nothing. There is no overload
            // without queryParams because both are required.
            if (!queryParams.ContainsKey("limit"))
            {
                Debug.LogError("search response failed: limit request querystring param is required");
                return;
            }
            // This check runs after the limit check, so when both are absent only the limit error
            // is logged.
            if (!queryParams.ContainsKey("skip"))
            {
                Debug.LogError("search response failed: skip request querystring param is required");
                return;
            }
            foreach (KeyValuePair<string, string> keyValuePair in queryParams)
            {
                queryParamsPairs.Add(string.Format("{0}={1}", Uri.EscapeDataString(keyValuePair.Key), Uri.EscapeDataString(keyValuePair.Value)));
            }
            if (queryParamsPairs.Count > 0)
            {
                search = "?" + string.Join("&", queryParamsPairs.ToArray());
            }

            // A GET with no body under SecretType.APP_MASTER; the paging values travel only in the
            // query string.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + search, (int)SecretType.APP_MASTER, delegate (SeamResponse seamResponse)
            {
                var result = new SearchResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // Page numbers arrive as nullable doubles, and data holds this page's
                        // FeatureConfigModel records.
                        result.SearchResultModel = JsonHelpers.AutoDeserialize<SearchResultModel>(seamResponse.Json);
                        if (callback != null) callback(result);
                        break;
                    default:
                        Debug.LogError("search response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) callback(result);
                        break;
                }
            }));
        }
        /**
         * Includes Update FeatureConfig.
         * 
         * Description: Update a distribution rule of a SEAM feature.
         */
        public void update(FeatureConfigModel featureConfigModel, Dictionary<string, string> queryParams, Action<UpdateResult> callback = null)
        {
            string path = "/featureconfig/v2/update";
            string search = "";
            List<string> queryParamsPairs = new List<string>();
            foreach (KeyValuePair<string, string> keyValuePair in queryParams)
            {
                queryParamsPairs.Add(string.Format("{0}={1}", Uri.EscapeDataString(keyValuePair.Key), Uri.EscapeDataString(keyValuePair.Value)));
            }
            if (queryParamsPairs.Count > 0)
            {
                search = "?" + string.Join("&", queryParamsPairs.ToArray());
            }

            // Same body handling as createV2, but sent as a PUT, and success is Ok rather than
            // 201.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(seamClient, path + search, JsonHelpers.Serialize(featureConfigModel).ToString(), SeamWebRequest.CONTENT_TYPE, (int)SecretType.APP_MASTER, delegate (SeamResponse seamResponse)
            {
                var result = new UpdateResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // FeatureConfigModel holds the record as the response returns it, not the
                        // model that was sent.
                        result.FeatureConfigModel = JsonHelpers.AutoDeserialize<FeatureConfigModel>(seamResponse.Json);
                        if (callback != null) callback(result);
                        break;
                    default:
                        Debug.LogError("update response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) callback(result);
                        break;
                }
            }));
        }
        public void update(FeatureConfigModel featureConfigModel, Action<UpdateResult> callback = null)
        {
            // Sends the update with no query string.
            update(featureConfigModel, new Dictionary<string, string>(), callback);
        }
        /**
         * Includes Get Configuration.
         * 
         * Description: Return's a list of keys and values based on the current user.
         */
        public void getConfiguration(string sessionToken, Dictionary<string, string> queryParams, Action<GetConfigurationResult> callback = null)
        {
            string path = "/featureconfig/v2/user";
            string search = "";
            List<string> queryParamsPairs = new List<string>();
            // Only the presence of keys is checked, and its value is escaped like any other pair.
            // Because the dictionary holds one string per key, all requested keys share that
            // single value, and its format is not checked here.
            if (!queryParams.ContainsKey("keys"))
            {
                Debug.LogError("getConfiguration response failed: keys request querystring param is required");
                return;
            }
            foreach (KeyValuePair<string, string> keyValuePair in queryParams)
            {
                queryParamsPairs.Add(string.Format("{0}={1}", Uri.EscapeDataString(keyValuePair.Key), Uri.EscapeDataString(keyValuePair.Value)));
            }
            if (queryParamsPairs.Count > 0)
            {
                search = "?" + string.Join("&", queryParamsPairs.ToArray());
            }

            // This overload passes sessionToken to SeamRequest.get and uses SecretType.APP_USER,
            // whereas the overload below sends no token and uses SecretType.APP_MASTER.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + search, sessionToken, (int)SecretType.APP_USER, delegate (SeamResponse seamResponse)
            {
                var result = new GetConfigurationResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // The body is parsed straight into UserConfigModel, a list of
                        // KeyValueModel entries.
                        result.UserConfigModel = JsonHelpers.AutoDeserialize<UserConfigModel>(seamResponse.Json);
                        if (callback != null) callback(result);
                        break;
                    default:
                        Debug.LogError("getConfiguration response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) callback(result);
                        break;
                }
            }));
        }
        /// <summary>
        /// Same route and keys check as the overload above, but the request carries no session
        /// token and uses SecretType.APP_MASTER.
        /// </summary>
        public void getConfiguration(Dictionary<string, string> queryParams, Action<GetConfigurationResult> callback = null)
        {
            string path = "/featureconfig/v2/user";
            string search = "";
            List<string> queryParamsPairs = new List<string>();
            if (!queryParams.ContainsKey("keys"))
            {
                Debug.LogError("getConfiguration response failed: keys request querystring param is required");
                return;
            }
            foreach (KeyValuePair<string, string> keyValuePair in queryParams)
            {
                queryParamsPairs.Add(string.Format("{0}={1}", Uri.EscapeDataString(keyValuePair.Key), Uri.EscapeDataString(keyValuePair.Value)));
            }
            if (queryParamsPairs.Count > 0)
            {
                search = "?" + string.Join("&", queryParamsPairs.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + search, (int)SecretType.APP_MASTER, delegate (SeamResponse seamResponse)
            {
                var result = new GetConfigurationResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.UserConfigModel = JsonHelpers.AutoDeserialize<UserConfigModel>(seamResponse.Json);
                        if (callback != null) callback(result);
                        break;
                    default:
                        // Unlike the session overload, a non-Ok status is passed on without a log
                        // entry; only the null UserConfigModel and the ResponseCode show the
                        // failure.
                        if (callback != null) callback(result);
                        break;
                }
            }));
        }
        /**
         * Includes Get Configuration with Context.
         * 
         * Description: Return's a list of keys and values based on the current user.
         */
        public void getContextConfiguration(FeatureContextConfigModel featureContextConfigModel, Dictionary<string, string> queryParams, Action<GetContextConfigurationResult> callback = null)
        {
            string path = "/featureconfig/v2/context";
            string search = "";
            List<string> queryParamsPairs = new List<string>();
            foreach (KeyValuePair<string, string> keyValuePair in queryParams)
            {
                queryParamsPairs.Add(string.Format("{0}={1}", Uri.EscapeDataString(keyValuePair.Key), Uri.EscapeDataString(keyValuePair.Value)));
            }
            if (queryParamsPairs.Count > 0)
            {
                search = "?" + string.Join("&", queryParamsPairs.ToArray());
            }

            // Posts the keys and context map as JSON under SecretType.APP. The query string is
            // optional here, unlike the GET configuration call, which requires keys.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + search, JsonHelpers.Serialize(featureContextConfigModel).ToString(), SeamWebRequest.CONTENT_TYPE, (int)SecretType.APP, delegate (SeamResponse seamResponse)
            {
                var result = new GetContextConfigurationResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // Parses the same list type as getConfiguration, but stores it on
                        // GetContextConfigurationResult.
                        result.UserConfigModel = JsonHelpers.AutoDeserialize<UserConfigModel>(seamResponse.Json);
                        if (callback != null) callback(result);
                        break;
                    default:
                        Debug.LogError("getContextConfiguration response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) callback(result);
                        break;
                }
            }));
        }
        public void getContextConfiguration(FeatureContextConfigModel featureContextConfigModel, Action<GetContextConfigurationResult> callback = null)
        {
            getContextConfiguration(featureContextConfigModel, new Dictionary<string, string>(), callback);
        }
        /**
         * Includes Search One.
         * 
         * Description: Retrieve a feature's distribution rule.
         */
        public void searchOne(SearchOnePathObject pathParams, Dictionary<string, string> queryParams, Action<SearchOneResult> callback = null)
        {
            // {id} is a literal token that is later swapped for the id; for example, id "abc"
            // gives /featureconfig/v2/abc.
            string path = "/featureconfig/v2/{id}";
            // Only null is rejected, before any request and without calling the callback. An empty
            // id passes and yields /featureconfig/v2/ with nothing after the slash.
            if (pathParams.id == null)
            {
                Debug.LogError("searchOne response failed: id request path param is required");
                return;
            }
            path = path.Replace("{id}", pathParams.id);
            string search = "";
            List<string> queryParamsPairs = new List<string>();
            foreach (KeyValuePair<string, string> keyValuePair in queryParams)
            {
                queryParamsPairs.Add(string.Format("{0}={1}", Uri.EscapeDataString(keyValuePair.Key), Uri.EscapeDataString(keyValuePair.Value)));
            }
            if (queryParamsPairs.Count > 0)
            {
                search = "?" + string.Join("&", queryParamsPairs.ToArray());
            }

            // A GET under SecretType.APP_MASTER; the id travels in the path and the optional pairs
            // in the query string.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + search, (int)SecretType.APP_MASTER, delegate (SeamResponse seamResponse)
            {
                var result = new SearchOneResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.FeatureConfigModel = JsonHelpers.AutoDeserialize<FeatureConfigModel>(seamResponse.Json);
                        if (callback != null) callback(result);
                        break;
                    default:
                        Debug.LogError("searchOne response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) callback(result);
                        break;
                }
            }));
        }
        public void searchOne(SearchOnePathObject pathParams, Action<SearchOneResult> callback = null)
        {
            searchOne(pathParams, new Dictionary<string, string>(), callback);
        }
        /**
         * Includes force delete feature.
         * 
         * Description: Force deletes features by ID.
         */
        public void forcedDelete(ForcedDeletePathObject pathParams, Dictionary<string, string> queryParams, Action<ForcedDeleteResult> callback = null)
        {
            // The forced route is separate from delete's /delete/{id}, with the same null-only id
            // check and substitution as searchOne.
            string path = "/featureconfig/v2/forced/{id}";
            if (pathParams.id == null)
            {
                Debug.LogError("forcedDelete response failed: id request path param is required");
                return;
            }
            path = path.Replace("{id}", pathParams.id);
            string search = "";
            List<string> queryParamsPairs = new List<string>();
            foreach (KeyValuePair<string, string> keyValuePair in queryParams)
            {
                queryParamsPairs.Add(string.Format("{0}={1}", Uri.EscapeDataString(keyValuePair.Key), Uri.EscapeDataString(keyValuePair.Value)));
            }
            if (queryParamsPairs.Count > 0)
            {
                search = "?" + string.Join("&", queryParamsPairs.ToArray());
            }

            // A DELETE under SecretType.APP_MASTER with no body.
            SeamMonobehavior.RunCoroutine(SeamRequest.delete(seamClient, path + search, (int)SecretType.APP_MASTER, delegate (SeamResponse seamResponse)
            {
                var result = new ForcedDeleteResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // The switch has only a default branch: every status, success or failure,
                    // reaches the callback without a log entry, and nothing is parsed, so callers
                    // judge the outcome from result.SeamResponse.
                    default:
                        if (callback != null) callback(result);
                        break;
                }
            }));
        }
        public void forcedDelete(ForcedDeletePathObject pathParams, Action<ForcedDeleteResult> callback = null)
        {
            forcedDelete(pathParams, new Dictionary<string, string>(), callback);
        }
        /**
         * Includes Delete FeatureConfig.
         * 
         * Description: Soft deletes a featureconfig record by ID.
         */
        public void delete(DeletePathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteResult> callback = null)
        {
            // Differs from forcedDelete only in the /delete/ route segment and the result type.
            string path = "/featureconfig/v2/delete/{id}";
            if (pathParams.id == null)
            {
                Debug.LogError("delete response failed: id request path param is required");
                return;
            }
            path = path.Replace("{id}", pathParams.id);
            string search = "";
            List<string> queryParamsPairs = new List<string>();
            foreach (KeyValuePair<string, string> keyValuePair in queryParams)
            {
                queryParamsPairs.Add(string.Format("{0}={1}", Uri.EscapeDataString(keyValuePair.Key), Uri.EscapeDataString(keyValuePair.Value)));
            }
            if (queryParamsPairs.Count > 0)
            {
                search = "?" + string.Join("&", queryParamsPairs.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.delete(seamClient, path + search, (int)SecretType.APP_MASTER, delegate (SeamResponse seamResponse)
            {
                var result = new DeleteResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // As in forcedDelete, no status is treated specially, and every response
                    // reaches the callback unparsed.
                    default:
                        if (callback != null) callback(result);
                        break;
                }
            }));
        }
        public void delete(DeletePathObject pathParams, Action<DeleteResult> callback = null)
        {
            delete(pathParams, new Dictionary<string, string>(), callback);
        }
        /// <summary>
        /// Sends a GET to /featureconfig/v2/default under SecretType.APP_MASTER. platform must be
        /// among the query parameters, and there is no overload without queryParams.
        /// </summary>
        public void getDefault(Dictionary<string, string> queryParams, Action<GetDefaultResult> callback = null)
        {
            string path = "/featureconfig/v2/default";
            string search = "";
            List<string> queryParamsPairs = new List<string>();
            // This is a presence check only: a missing platform logs an error and returns, with no
            // request and no callback.
            if (!queryParams.ContainsKey("platform"))
            {
                Debug.LogError("getDefault response failed: platform request querystring param is required");
                return;
            }
            foreach (KeyValuePair<string, string> keyValuePair in queryParams)
            {
                queryParamsPairs.Add(string.Format("{0}={1}", Uri.EscapeDataString(keyValuePair.Key), Uri.EscapeDataString(keyValuePair.Value)));
            }
            if (queryParamsPairs.Count > 0)
            {
                search = "?" + string.Join("&", queryParamsPairs.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + search, (int)SecretType.APP_MASTER, delegate (SeamResponse seamResponse)
            {
                var result = new GetDefaultResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // GetDefaultResult has no payload property, so the body is never parsed here;
                    // callers read seamResponse.Json from the result themselves.
                    default:
                        if (callback != null) callback(result);
                        break;
                }
            }));
        }
    }
}
