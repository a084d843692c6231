/*
 * Wraps the store service's HTTP endpoints for categories, attribute sets, products, orders and
 * inventory as callback-based methods on one client object. Every full overload follows the same
 * path. It fills the path template from a path-parameter object and checks any required path or
 * query parameter, logging and returning without a callback when one is missing. It then escapes
 * the query dictionary into a query string and hands a SeamRequest get, post, put or delete call
 * to SeamMonobehavior.RunCoroutine. When the response arrives, the lambda wraps it in an
 * endpoint-specific result, parses the body into the model field only on the expected success
 * code, and passes the result to the callback whatever the code was. The shorter overloads only
 * add an empty query dictionary or forward a session token, and every request goes through the one
 * SeamClient given to the constructor, which OperateAsMaster also writes to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seam.SDK.store.Model;
using Seam.SDK.store.Path;
using Seam.SDK.store.Result;
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;
using UnityEngine;

namespace Seam.SDK.store
{
    /// <summary>
    /// Implements SeamStore by turning each store endpoint into a void call whose outcome reaches
    /// the caller only through an optional Action callback. With a null callback the response is
    /// dropped after any error log, so a caller that needs the status must pass one.
    /// </summary>
    public class SeamStoreClient : SeamStore
    {
        /// <summary>
        /// The single client every request in this class is sent through. It is set once by the
        /// constructor and read by every endpoint method, so all calls share the same client
        /// object, including the flag written through OperateAsMaster.
        /// </summary>
        private SeamClient seamClient;
        /// <summary>
        /// Keeps the given client as is, with no null check in this constructor. The static Builder
        /// method below offers the other way to obtain an instance.
        /// </summary>
        public SeamStoreClient(SeamClient seamClient)
        {
            this.seamClient = seamClient;
        }
        
        /// <summary>
        /// Write-only switch that forwards straight to the shared SeamClient. Because that same
        /// object is passed to every SeamRequest this class builds, the value set here lands where
        /// all later requests from this instance are sent. There is no getter, so the current value
        /// cannot be read back through this class.
        /// </summary>
        public bool OperateAsMaster {
            set { seamClient.OperateAsMaster = value; }
        }

        /*
        * Method for initializing Seam Store Unity sdk. Use SeamStoreClientBuilder to optionally configure clients properties
        */
        public static SeamStoreClientBuilder Builder()
        {
            // Each call creates a fresh builder, so settings made on one builder do not carry over
            // to another.
            return new SeamStoreClientBuilder();
        }



        /**
        * Create Category
        */
        public void postCategoriesCreate(StoreV1CategoryModel storeV1CategoryModel, Dictionary<string, string> queryParams, Action<PostCategoriesCreateResult> callback = null)
        {
            // Category creation posts to the collection path, which has no placeholders. So,
            // unlike the id-based methods, there is no required-parameter check before the query
            // string is built.
            string path = "/store/v1/categories";
            //QueryString setup
            string queryString = "";
            // Collects one encoded key=value entry per dictionary pair. An empty dictionary, as
            // passed by the short overload, leaves the list empty.
            List<string> paramList = new List<string>();
            // Enumerates in the dictionary's own order, which this code does not sort. A null
            // dictionary fails here with a NullReferenceException before any request is started.
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                // Both key and value go through Uri.EscapeDataString, so spaces and reserved
                // characters are percent-encoded: the pair name → "red hat&co" becomes
                // name=red%20hat%26co. A null value makes EscapeDataString throw
                // ArgumentNullException, so every value in the dictionary must be non-null.
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            // The question mark is added only when at least one pair exists. An empty dictionary
            // therefore yields the bare path rather than a path ending in '?'.
            if (paramList.Count > 0)
            {
                // Pairs are joined with '&'. Two entries name=a and limit=10 give
                // "?name=a&limit=10", which is appended directly to the path.
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Serializes the model to a JSON string for the body, sends it as application/json,
            // and starts the request through SeamMonobehavior.RunCoroutine. The outcome is handled
            // only inside the response lambda that follows, never by a return value.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(storeV1CategoryModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                // Each response gets its own result object, so results from separate calls never
                // share state.
                var result = new PostCategoriesCreateResult();
                // The raw response is attached before the status is examined. Callers can
                // therefore read the status code and body even when the model field is not filled
                // in.
                result.SeamResponse = seamResponse;
                // Only status 201 counts as success for this endpoint. Any other code, including
                // other 2xx codes, falls to the default branch.
                switch (seamResponse.ResponseCode)
                {
                    case 201:
                        // Deserializes the response body into the created category. This is the
                        // only branch that assigns StoreV1CategoryModel, so a caller finding it
                        // unassigned knows the status was not 201.
                        result.StoreV1CategoryModel = JsonHelpers.AutoDeserialize<StoreV1CategoryModel>(seamResponse.Json);
                        // The callback is optional. When it is null, the parsed result is dropped
                        // once the lambda ends.
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Logs the status code and raw body through Unity's Debug.LogError. It
                        // then still invokes the callback, so a failure is reported both to the
                        // console and to the caller through the same result type.
                        Debug.LogError("postCategoriesCreate response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Create Category
        */
        public void postCategoriesCreate(StoreV1CategoryModel storeV1CategoryModel, Action<PostCategoriesCreateResult> callback = null)
        {
            // Supplies a new empty query dictionary, so the full overload appends no '?' and posts
            // to the bare path. The callback is passed through unchanged.
            this.postCategoriesCreate(storeV1CategoryModel, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Retrieve a list of products for a category using its key.
        */
        public void getCategoriesProductsByKey(GetCategoriesProductsByKeyPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetCategoriesProductsByKeyResult> callback = null)
        {
            // The product listing for a category uses the singular 'category' segment with a {key}
            // placeholder. The id-based category routes sit under the plural '/categories'
            // instead.
            string path = "/store/v1/category/{key}/products";
            // A missing key stops the call before any request. The error is logged and the method
            // returns without invoking the callback, so a caller waiting on the callback never
            // hears back.
            if (pathParams.key == null) {
                Debug.LogError("getCategoriesProductsByKey response failed: key request path param is required");
                return;
            }
            // string.Replace swaps the placeholder for the key exactly as passed. A key "weapons"
            // gives "/store/v1/category/weapons/products".
            path = path.Replace("{key}", pathParams.key);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // This overload passes the caller's session token and the value 2 to SeamRequest.get,
            // where the token-less overload passes only 3. The rest of the flow is the same.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, sessionToken, 2, (seamResponse) =>
            {
                var result = new GetCategoriesProductsByKeyResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Only SeamHttpStatusCodes.Ok fills the products model. Every other code
                    // reaches the callback with just SeamResponse set.
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1ProductsResponseModel = JsonHelpers.AutoDeserialize<StoreV1ProductsResponseModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Failures are logged with the endpoint name, status and body. The
                        // token-less overload below omits this log.
                        Debug.LogError("getCategoriesProductsByKey response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Retrieve a list of products for a category using its key.
        */
        public void getCategoriesProductsByKey(GetCategoriesProductsByKeyPathObject pathParams, Dictionary<string, string> queryParams, Action<GetCategoriesProductsByKeyResult> callback = null)
        {
            // Token-less variant of the products-by-key call: the same key check and query
            // building, but no session token is sent.
            string path = "/store/v1/category/{key}/products";
            if (pathParams.key == null) {
                Debug.LogError("getCategoriesProductsByKey response failed: key request path param is required");
                return;
            }
            path = path.Replace("{key}", pathParams.key);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Passes 3 with no token. The response lambda matches the token overload except for
            // the missing error log.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new GetCategoriesProductsByKeyResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1ProductsResponseModel = JsonHelpers.AutoDeserialize<StoreV1ProductsResponseModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // No error is logged in this default branch. A failure is visible only
                        // through result.SeamResponse, so callers of this overload must check the
                        // status themselves.
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Get Category By Id
        */
        public void getCategoryById(GetCategoryByIdPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetCategoryByIdResult> callback = null)
        {
            // Shares its '/store/v1/categories/{id}' template with update and delete. The HTTP
            // verb chosen below is what makes this call a read.
            string path = "/store/v1/categories/{id}";
            // The id check runs before the query dictionary is touched. A null id combined with a
            // null dictionary therefore logs this message instead of throwing in the loop.
            if (pathParams.id == null) {
                Debug.LogError("getCategoryById response failed: id request path param is required");
                return;
            }
            // An id "c-42" yields "/store/v1/categories/c-42".
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends the GET with the session token and 2, matching the other token-bearing reads.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, sessionToken, 2, (seamResponse) =>
            {
                var result = new GetCategoryByIdResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // On Ok the body is parsed as a single category, the same model type the
                        // create, update and validate calls return.
                        result.StoreV1CategoryModel = JsonHelpers.AutoDeserialize<StoreV1CategoryModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Logs the endpoint name, status and body before handing the unparsed
                        // result to the callback.
                        Debug.LogError("getCategoryById response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Get Category By Id
        */
        public void getCategoryById(GetCategoryByIdPathObject pathParams, Dictionary<string, string> queryParams, Action<GetCategoryByIdResult> callback = null)
        {
            // Token-less read of one category. It differs from the overload above only in sending
            // no token and in not logging failures.
            string path = "/store/v1/categories/{id}";
            if (pathParams.id == null) {
                Debug.LogError("getCategoryById response failed: id request path param is required");
                return;
            }
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Issues the GET with 3 and no token. The path and query string are built exactly as
            // in the token overload.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new GetCategoryByIdResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1CategoryModel = JsonHelpers.AutoDeserialize<StoreV1CategoryModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Non-Ok responses reach the callback without a log line, carrying only
                        // the raw response.
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Get Category By Id
        */
        public void getCategoryById(GetCategoryByIdPathObject pathParams, Action<GetCategoryByIdResult> callback = null)
        {
            // Forwards to the token-less full overload with an empty query dictionary. The
            // argument is typed as a Dictionary, so the compiler picks that overload rather than
            // the string-token one.
            this.getCategoryById(pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Get Category By Id
        */
        public void getCategoryById(GetCategoryByIdPathObject pathParams, string sessionToken, Action<GetCategoryByIdResult> callback = null)
        {
            // Forwards to the four-argument token overload with an empty query dictionary. The
            // token is sent and no query string is added.
            this.getCategoryById(pathParams, sessionToken, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Get Category Ascendants
        */
        public void getCategoryAscendants(GetCategoryAscendantsPathObject pathParams, Dictionary<string, string> queryParams, Action<GetCategoryAscendantsResult> callback = null)
        {
            // The ascendants of a category are read from the '/ascendants' sub-route. This
            // endpoint exists only in a token-less form, and that form still logs failures.
            string path = "/store/v1/categories/{id}/ascendants";
            if (pathParams.id == null) {
                Debug.LogError("getCategoryAscendants response failed: id request path param is required");
                return;
            }
            // An id "c-42" gives "/store/v1/categories/c-42/ascendants".
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new GetCategoryAscendantsResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // The Ok body is parsed into StoreV1CategoryAscendantsModel, a different
                        // model from the single-category reads.
                        result.StoreV1CategoryAscendantsModel = JsonHelpers.AutoDeserialize<StoreV1CategoryAscendantsModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // The failure log names getCategoryAscendants, which makes this endpoint's
                        // errors easy to pick out in the console.
                        Debug.LogError("getCategoryAscendants response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Get Category Ascendants
        */
        public void getCategoryAscendants(GetCategoryAscendantsPathObject pathParams, Action<GetCategoryAscendantsResult> callback = null)
        {
            // Short form that sends no query parameters; the id is still required and checked by
            // the full overload.
            this.getCategoryAscendants(pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Retrieve a list of direct children for a category using its Id.
        */
        public void getCategoriesTreeById(GetCategoriesTreeByIdPathObject pathParams, Dictionary<string, string> queryParams, Action<GetCategoriesTreeByIdResult> callback = null)
        {
            // Subtree of one category: the 'tree' segment follows the id. The root tree below uses
            // 'categories/tree' with no id instead.
            string path = "/store/v1/categories/{id}/tree";
            if (pathParams.id == null) {
                Debug.LogError("getCategoriesTreeById response failed: id request path param is required");
                return;
            }
            // An id "c-42" gives "/store/v1/categories/c-42/tree".
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new GetCategoriesTreeByIdResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // The result type is StoreV1CategoryTreeModel, the same model
                        // getCategoriesTree fills, so one handler can process both root and
                        // subtree results.
                        result.StoreV1CategoryTreeModel = JsonHelpers.AutoDeserialize<StoreV1CategoryTreeModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Non-Ok statuses are logged, then still passed on with the model field
                        // unassigned.
                        Debug.LogError("getCategoriesTreeById response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Retrieve a list of direct children for a category using its Id.
        */
        public void getCategoriesTreeById(GetCategoriesTreeByIdPathObject pathParams, Action<GetCategoriesTreeByIdResult> callback = null)
        {
            // Forwards with an empty query dictionary, so the request goes to the bare tree path
            // for this id.
            this.getCategoriesTreeById(pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Retrieve a list of root level categories.
        */
        public void getCategoriesTree(Dictionary<string, string> queryParams, Action<GetCategoriesTreeResult> callback = null)
        {
            // The root tree needs no path parameter, so there is no required check. queryParams
            // may be empty but not null, because the foreach below would throw on null.
            string path = "/store/v1/categories/tree";

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new GetCategoriesTreeResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // Parses the Ok body into the same tree model used for subtrees.
                        result.StoreV1CategoryTreeModel = JsonHelpers.AutoDeserialize<StoreV1CategoryTreeModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Logs failures with the status and body before the callback runs.
                        Debug.LogError("getCategoriesTree response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Retrieve a list of root level categories.
        */
        public void getCategoriesTree(Action<GetCategoriesTreeResult> callback = null)
        {
            // Fetches the root tree with no query string.
            this.getCategoriesTree(new Dictionary<string, string>(){}, callback);
        }

        /**
        * Update Category
        */
        public void putCategoriesUpdate(StoreV1CategoryModel storeV1CategoryModel, PutCategoriesUpdatePathObject pathParams, Dictionary<string, string> queryParams, Action<PutCategoriesUpdateResult> callback = null)
        {
            // Update uses the same template as getCategoryById but sends PUT with the serialized
            // model as the body. The URL carries the id from pathParams, and this method does not
            // compare it with anything inside the model.
            string path = "/store/v1/categories/{id}";
            if (pathParams.id == null) {
                Debug.LogError("putCategoriesUpdate response failed: id request path param is required");
                return;
            }
            // An id "c-42" targets "/store/v1/categories/c-42".
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // The body is the JSON-serialized category with content type application/json, sent
            // with 3 and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(seamClient, path + queryString, JsonHelpers.Serialize(storeV1CategoryModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                var result = new PutCategoriesUpdateResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Unlike create, update treats Ok rather than 201 as success.
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1CategoryModel = JsonHelpers.AutoDeserialize<StoreV1CategoryModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // A non-Ok update is logged, and the callback gets a result whose model
                        // field stays unassigned.
                        Debug.LogError("putCategoriesUpdate response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Update Category
        */
        public void putCategoriesUpdate(StoreV1CategoryModel storeV1CategoryModel, PutCategoriesUpdatePathObject pathParams, Action<PutCategoriesUpdateResult> callback = null)
        {
            // Short form that sends the update with no query parameters.
            this.putCategoriesUpdate(storeV1CategoryModel, pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Delete Category
        */
        public void deleteCategories(DeleteCategoriesPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteCategoriesResult> callback = null)
        {
            // Delete takes no body and no token. Its result carries only the raw response, because
            // the lambda parses no model.
            string path = "/store/v1/categories/{id}";
            if (pathParams.id == null) {
                Debug.LogError("deleteCategories response failed: id request path param is required");
                return;
            }
            // An id "c-42" gives "/store/v1/categories/c-42", sent with the DELETE verb.
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Uses SeamRequest.delete with 3; nothing is serialized.
            SeamMonobehavior.RunCoroutine(SeamRequest.delete(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new DeleteCategoriesResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // The switch has only a default branch. Every status, success or not, goes
                    // straight to the callback without parsing or logging, so the caller reads
                    // result.SeamResponse.ResponseCode to learn the outcome.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Delete Category
        */
        public void deleteCategories(DeleteCategoriesPathObject pathParams, Action<DeleteCategoriesResult> callback = null)
        {
            // Short form of the category delete with no query string.
            this.deleteCategories(pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Retrieve a list of categories that match a query.
        */
        public void getCategoriesSearch(Dictionary<string, string> queryParams, Action<GetCategoriesSearchResult> callback = null)
        {
            // Search has no path parameter but one required query parameter.
            string path = "/store/v1/categories/search";

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            // Checks only that the key "query" is present, before any encoding, so its value may
            // still be empty. With the dictionary's default comparer the match is case-sensitive,
            // so a key "Query" fails this check. A missing key logs and returns without calling
            // back.
            if (!queryParams.ContainsKey("query")) {
                Debug.LogError("getCategoriesSearch response failed: query request querystring param is required");
                return;
            }
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                // The required key is encoded along with any others. {"query":"sword","limit":"5"}
                // gives "?query=sword&limit=5", in the dictionary's enumeration order.
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new GetCategoriesSearchResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // The Ok body becomes StoreV1CategorySearchModel rather than a list of
                        // category models.
                        result.StoreV1CategorySearchModel = JsonHelpers.AutoDeserialize<StoreV1CategorySearchModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // A failed search is logged and still reported to the callback.
                        Debug.LogError("getCategoriesSearch response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Restricted category search
        */
        public void getCategoriesWithRestriction(GetCategoriesWithRestrictionPathObject pathParams, Dictionary<string, string> queryParams, Action<GetCategoriesWithRestrictionResult> callback = null)
        {
            // Restricted search puts the restriction into the path rather than the query string.
            // Unlike getCategoriesSearch, it does not require a "query" key.
            string path = "/store/v1/categories/search/{restriction}";
            // A null restriction logs and returns without calling back; an empty string passes
            // this check.
            if (pathParams.restriction == null) {
                Debug.LogError("getCategoriesWithRestriction response failed: restriction request path param is required");
                return;
            }
            // A restriction value r turns the template into "/store/v1/categories/search/r". Any
            // query parameters are appended after that.
            path = path.Replace("{restriction}", pathParams.restriction);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new GetCategoriesWithRestrictionResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // Parses the Ok body as StoreV1CategoryRestrictedModel, which is specific
                        // to this endpoint.
                        result.StoreV1CategoryRestrictedModel = JsonHelpers.AutoDeserialize<StoreV1CategoryRestrictedModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Logs the failure with the endpoint name before handing back the unparsed
                        // result.
                        Debug.LogError("getCategoriesWithRestriction response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Indicates whether the contents of the Category object are valid.
        */
        public void validateCategory(StoreV1CategoryModel storeV1CategoryModel, Dictionary<string, string> queryParams, Action<ValidateCategoryResult> callback = null)
        {
            // Validation posts the model to '/store/v1/category/validate', with the singular
            // 'category'. It expects Ok with a category model back, not 201.
            string path = "/store/v1/category/validate";
            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // The category is serialized into the body just as for create, so the same model
            // object can be validated before it is posted for real.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(storeV1CategoryModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                var result = new ValidateCategoryResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // On Ok the response body is parsed back into a category model.
                        result.StoreV1CategoryModel = JsonHelpers.AutoDeserialize<StoreV1CategoryModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Any non-Ok status is logged, so a model that fails validation produces a
                        // console error as well as a callback.
                        Debug.LogError("validateCategory response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Indicates whether the contents of the Category object are valid.
        */
        public void validateCategory(StoreV1CategoryModel storeV1CategoryModel, Action<ValidateCategoryResult> callback = null)
        {
            // Short form of validation with no query parameters.
            this.validateCategory(storeV1CategoryModel, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Create AttributeSet
        */
        public void postAttributeSetCreate(StoreV1AttributeSetModel storeV1AttributeSetModel, Dictionary<string, string> queryParams, Action<PostAttributeSetCreateResult> callback = null)
        {
            // Attribute-set creation follows the category create flow: POST JSON to the collection
            // path, with success only on 201.
            string path = "/store/v1/attributesets";
            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Serializes the attribute set and posts it with 3 and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(storeV1AttributeSetModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                var result = new PostAttributeSetCreateResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Only 201 fills the model. Other success codes such as Ok are treated as
                    // failures by this switch.
                    case 201:
                        result.StoreV1AttributeSetModel = JsonHelpers.AutoDeserialize<StoreV1AttributeSetModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Logs the status and body of a failed creation before the callback runs.
                        Debug.LogError("postAttributeSetCreate response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Create AttributeSet
        */
        public void postAttributeSetCreate(StoreV1AttributeSetModel storeV1AttributeSetModel, Action<PostAttributeSetCreateResult> callback = null)
        {
            // Short form that creates the attribute set with no query string.
            this.postAttributeSetCreate(storeV1AttributeSetModel, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Get AttributeSet
        */
        public void getAttributeSet(GetAttributeSetPathObject pathParams, Dictionary<string, string> queryParams, Action<GetAttributeSetResult> callback = null)
        {
            // Reads one attribute set by id. No token overload exists, and failures are logged.
            string path = "/store/v1/attributesets/{id}";
            if (pathParams.id == null) {
                Debug.LogError("getAttributeSet response failed: id request path param is required");
                return;
            }
            // An id "as-7" gives "/store/v1/attributesets/as-7".
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new GetAttributeSetResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // The Ok body is parsed into StoreV1AttributeSetModel, the same type used
                        // for create, update and validate.
                        result.StoreV1AttributeSetModel = JsonHelpers.AutoDeserialize<StoreV1AttributeSetModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // A non-Ok read is logged and then reported through the callback.
                        Debug.LogError("getAttributeSet response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Get AttributeSet
        */
        public void getAttributeSet(GetAttributeSetPathObject pathParams, Action<GetAttributeSetResult> callback = null)
        {
            // Short form that reads the attribute set with no query string.
            this.getAttributeSet(pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Update attribute set
        */
        public void putAttributeSetUpdate(StoreV1AttributeSetModel storeV1AttributeSetModel, PutAttributeSetUpdatePathObject pathParams, Dictionary<string, string> queryParams, Action<PutAttributeSetUpdateResult> callback = null)
        {
            // PUT to the same template as the read, carrying the serialized attribute set as the
            // body.
            string path = "/store/v1/attributesets/{id}";
            if (pathParams.id == null) {
                Debug.LogError("putAttributeSetUpdate response failed: id request path param is required");
                return;
            }
            // The id from pathParams alone forms the URL, as in the read and delete.
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // The body is JSON with content type application/json, sent with 3.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(seamClient, path + queryString, JsonHelpers.Serialize(storeV1AttributeSetModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                var result = new PutAttributeSetUpdateResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Update success is Ok, not 201, matching the other update calls.
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1AttributeSetModel = JsonHelpers.AutoDeserialize<StoreV1AttributeSetModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Logs a failed update before calling back.
                        Debug.LogError("putAttributeSetUpdate response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Update attribute set
        */
        public void putAttributeSetUpdate(StoreV1AttributeSetModel storeV1AttributeSetModel, PutAttributeSetUpdatePathObject pathParams, Action<PutAttributeSetUpdateResult> callback = null)
        {
            // Short form that sends the update with no query string.
            this.putAttributeSetUpdate(storeV1AttributeSetModel, pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Delete AttributeSet
        */
        public void deleteAttributeSet(DeleteAttributeSetPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteAttributeSetResult> callback = null)
        {
            // DELETE on the attribute-set template. As with the other entity deletes, the result
            // holds only the response.
            string path = "/store/v1/attributesets/{id}";
            if (pathParams.id == null) {
                Debug.LogError("deleteAttributeSet response failed: id request path param is required");
                return;
            }
            // An id "as-7" targets "/store/v1/attributesets/as-7".
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.delete(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new DeleteAttributeSetResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Every status goes to the callback unparsed and unlogged; the caller must
                    // inspect result.SeamResponse.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Delete AttributeSet
        */
        public void deleteAttributeSet(DeleteAttributeSetPathObject pathParams, Action<DeleteAttributeSetResult> callback = null)
        {
            // Short form of the attribute-set delete.
            this.deleteAttributeSet(pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Retrieve a list of AttributeSets that match a query.
        */
        public void getAttributeSetSearch(Dictionary<string, string> queryParams, Action<GetAttributeSetSearchResult> callback = null)
        {
            // Attribute-set search follows the same pattern as category search, with "query"
            // required.
            string path = "/store/v1/attributesets/search";

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            // Presence of the "query" key is all that is checked; a missing key logs and returns
            // before any request or callback.
            if (!queryParams.ContainsKey("query")) {
                Debug.LogError("getAttributeSetSearch response failed: query request querystring param is required");
                return;
            }
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                // The encoding loop also includes the required key, so "query" appears in the
                // query string alongside any optional pairs.
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new GetAttributeSetSearchResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // The Ok body is parsed into StoreV1AttributeSetSearchModel.
                        result.StoreV1AttributeSetSearchModel = JsonHelpers.AutoDeserialize<StoreV1AttributeSetSearchModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Failures are logged with the status and body.
                        Debug.LogError("getAttributeSetSearch response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Indicates whether the contents of the AttributeSet object are valid.
        */
        public void validateAttributeSet(StoreV1AttributeSetModel storeV1AttributeSetModel, Dictionary<string, string> queryParams, Action<ValidateAttributeSetResult> callback = null)
        {
            // Validation of attribute sets uses the singular 'attributeset' segment, unlike the
            // plural collection routes above.
            string path = "/store/v1/attributeset/validate";
            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Posts the serialized attribute set with 3 and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(storeV1AttributeSetModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                var result = new ValidateAttributeSetResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // A valid attribute set comes back with Ok, and its body is parsed into the
                    // attribute-set model.
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1AttributeSetModel = JsonHelpers.AutoDeserialize<StoreV1AttributeSetModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // A non-Ok validation is logged, then passed to the callback unparsed.
                        Debug.LogError("validateAttributeSet response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Indicates whether the contents of the AttributeSet object are valid.
        */
        public void validateAttributeSet(StoreV1AttributeSetModel storeV1AttributeSetModel, Action<ValidateAttributeSetResult> callback = null)
        {
            // Short form of attribute-set validation.
            this.validateAttributeSet(storeV1AttributeSetModel, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Create product
        */
        public void postProductCreate(StoreV1ProductModel storeV1ProductModel, Dictionary<string, string> queryParams, Action<PostProductCreateResult> callback = null)
        {
            // Product creation posts to '/store/v1/products', the same path getProducts reads with
            // GET.
            string path = "/store/v1/products";
            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Serializes the product model and posts it as JSON with 3.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(storeV1ProductModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                var result = new PostProductCreateResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Only 201 counts as success, as with the other create calls.
                    case 201:
                        result.StoreV1ProductModel = JsonHelpers.AutoDeserialize<StoreV1ProductModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Logs a failed creation with its status and body.
                        Debug.LogError("postProductCreate response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Create product
        */
        public void postProductCreate(StoreV1ProductModel storeV1ProductModel, Action<PostProductCreateResult> callback = null)
        {
            // Short form that creates the product with no query string.
            this.postProductCreate(storeV1ProductModel, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Get Products
        */
        public void getProducts(string sessionToken, Dictionary<string, string> queryParams, Action<GetProductsResult> callback = null)
        {
            // Lists products on the collection path using a session token. There is no token-less
            // overload and no required query key, so an empty dictionary sends the bare path.
            string path = "/store/v1/products";

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends the GET with the caller's token and 2.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, sessionToken, 2, (seamResponse) =>
            {
                var result = new GetProductsResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // The Ok body is parsed into StoreV1ProductsResponseModel, the same list
                        // model the category products call and the SKU list call use.
                        result.StoreV1ProductsResponseModel = JsonHelpers.AutoDeserialize<StoreV1ProductsResponseModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // A non-Ok listing is logged and then reported.
                        Debug.LogError("getProducts response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Retrieve a list of products by SKU.
        */
        public void getProductsBySku(string sessionToken, Dictionary<string, string> queryParams, Action<GetProductsBySkuResult> callback = null)
        {
            // The SKU list route takes the required "skus" key in the query string rather than a
            // path value. Only the key's presence is checked.
            string path = "/store/v1/products/sku";

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            // A missing "skus" key logs and returns without calling back. The value is escaped as
            // one string, so any separator the server expects between several SKUs has to be
            // inside that single value.
            if (!queryParams.ContainsKey("skus")) {
                Debug.LogError("getProductsBySku response failed: skus request querystring param is required");
                return;
            }
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends the GET with the session token and 2.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, sessionToken, 2, (seamResponse) =>
            {
                var result = new GetProductsBySkuResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // Parses the Ok body into the shared products list model.
                        result.StoreV1ProductsResponseModel = JsonHelpers.AutoDeserialize<StoreV1ProductsResponseModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Failures are logged for this token overload.
                        Debug.LogError("getProductsBySku response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Retrieve a list of products by SKU.
        */
        public void getProductsBySku(Dictionary<string, string> queryParams, Action<GetProductsBySkuResult> callback = null)
        {
            // Token-less SKU list: the same required "skus" check and path, but no token is sent.
            string path = "/store/v1/products/sku";

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            // The same presence check on "skus" runs here; without it the method returns before
            // building a query string.
            if (!queryParams.ContainsKey("skus")) {
                Debug.LogError("getProductsBySku response failed: skus request querystring param is required");
                return;
            }
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Issues the GET with 3 and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new GetProductsBySkuResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1ProductsResponseModel = JsonHelpers.AutoDeserialize<StoreV1ProductsResponseModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Non-Ok responses are passed on without a log.
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Retrieve a Product by SKU.
        */
        public void getProductBySku(GetProductBySkuPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetProductBySkuResult> callback = null)
        {
            // Single-product lookup uses the singular 'product' segment. The plural
            // '/products/sku' above is the list form.
            string path = "/store/v1/product/{sku}";
            // A null sku stops the call with a log and no callback.
            if (pathParams.sku == null) {
                Debug.LogError("getProductBySku response failed: sku request path param is required");
                return;
            }
            // A sku "hat-01" gives "/store/v1/product/hat-01".
            path = path.Replace("{sku}", pathParams.sku);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends the GET with the session token and 2.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, sessionToken, 2, (seamResponse) =>
            {
                var result = new GetProductBySkuResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // The Ok body is parsed as a single StoreV1ProductModel.
                        result.StoreV1ProductModel = JsonHelpers.AutoDeserialize<StoreV1ProductModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Logs the status and body of a failed lookup.
                        Debug.LogError("getProductBySku response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Retrieve a Product by SKU.
        */
        public void getProductBySku(GetProductBySkuPathObject pathParams, Dictionary<string, string> queryParams, Action<GetProductBySkuResult> callback = null)
        {
            // Token-less single-product lookup with the same sku check.
            string path = "/store/v1/product/{sku}";
            if (pathParams.sku == null) {
                Debug.LogError("getProductBySku response failed: sku request path param is required");
                return;
            }
            // Substitutes the sku as passed, exactly as the token overload does.
            path = path.Replace("{sku}", pathParams.sku);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Issues the GET with 3 and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new GetProductBySkuResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1ProductModel = JsonHelpers.AutoDeserialize<StoreV1ProductModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // No log is written for failures here; only result.SeamResponse shows
                        // them.
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Retrieve a Product by SKU.
        */
        public void getProductBySku(GetProductBySkuPathObject pathParams, Action<GetProductBySkuResult> callback = null)
        {
            // Forwards to the token-less full overload with an empty dictionary.
            this.getProductBySku(pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Retrieve a Product by SKU.
        */
        public void getProductBySku(GetProductBySkuPathObject pathParams, string sessionToken, Action<GetProductBySkuResult> callback = null)
        {
            // Forwards to the token overload with an empty dictionary, so the token is sent and no
            // query string is added.
            this.getProductBySku(pathParams, sessionToken, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Update product
        */
        public void putProductUpdate(StoreV1ProductModel storeV1ProductModel, PutProductUpdatePathObject pathParams, Dictionary<string, string> queryParams, Action<PutProductUpdateResult> callback = null)
        {
            // Product update shares '/store/v1/products/{id}' with deleteProduct. PUT with a JSON
            // body is what distinguishes it.
            string path = "/store/v1/products/{id}";
            if (pathParams.id == null) {
                Debug.LogError("putProductUpdate response failed: id request path param is required");
                return;
            }
            // An id "p-9" gives "/store/v1/products/p-9".
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends the serialized product as the body with 3.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(seamClient, path + queryString, JsonHelpers.Serialize(storeV1ProductModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                var result = new PutProductUpdateResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Ok is the success code for updates, and the body is parsed back into the
                    // product model.
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1ProductModel = JsonHelpers.AutoDeserialize<StoreV1ProductModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Logs a failed update before calling back.
                        Debug.LogError("putProductUpdate response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Update product
        */
        public void putProductUpdate(StoreV1ProductModel storeV1ProductModel, PutProductUpdatePathObject pathParams, Action<PutProductUpdateResult> callback = null)
        {
            // Short form of the product update with no query string.
            this.putProductUpdate(storeV1ProductModel, pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Delete product
        */
        public void deleteProduct(DeleteProductPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteProductResult> callback = null)
        {
            // Product delete sends no body and reads no model; only the raw response reaches the
            // caller.
            string path = "/store/v1/products/{id}";
            if (pathParams.id == null) {
                Debug.LogError("deleteProduct response failed: id request path param is required");
                return;
            }
            // An id "p-9" targets "/store/v1/products/p-9" with DELETE.
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.delete(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new DeleteProductResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // All statuses fall through to the callback unparsed and unlogged.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Delete product
        */
        public void deleteProduct(DeleteProductPathObject pathParams, Action<DeleteProductResult> callback = null)
        {
            // Short form of the product delete.
            this.deleteProduct(pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Retrieve a list of products that match a query.
        */
        public void getProductSearch(Dictionary<string, string> queryParams, Action<GetProductSearchResult> callback = null)
        {
            // Product search requires "query", like the category and attribute-set searches.
            string path = "/store/v1/products/search";

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            // A missing "query" key ends the call with a log and no callback.
            if (!queryParams.ContainsKey("query")) {
                Debug.LogError("getProductSearch response failed: query request querystring param is required");
                return;
            }
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new GetProductSearchResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // Parses the Ok body into StoreV1ProductSearchModel.
                        result.StoreV1ProductSearchModel = JsonHelpers.AutoDeserialize<StoreV1ProductSearchModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // A failed search is logged and then reported.
                        Debug.LogError("getProductSearch response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Indicates whether the contents of the Product object are valid.
        */
        public void validateProduct(StoreV1ProductModel storeV1ProductModel, Dictionary<string, string> queryParams, Action<ValidateProductResult> callback = null)
        {
            // Product validation posts to the singular '/store/v1/product/validate'.
            string path = "/store/v1/product/validate";
            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // The product model is serialized into the body exactly as for create.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(storeV1ProductModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                var result = new ValidateProductResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // A valid product is answered with Ok and parsed back into the product model.
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1ProductModel = JsonHelpers.AutoDeserialize<StoreV1ProductModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Non-Ok validation results are logged.
                        Debug.LogError("validateProduct response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Indicates whether the contents of the Product object are valid.
        */
        public void validateProduct(StoreV1ProductModel storeV1ProductModel, Action<ValidateProductResult> callback = null)
        {
            // Short form of product validation.
            this.validateProduct(storeV1ProductModel, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Order Search
        */
        public void getOrderSearch(Dictionary<string, string> queryParams, Action<GetOrderSearchResult> callback = null)
        {
            // Order search requires a "query" key; it has no path parameter and no token overload.
            string path = "/store/v1/orders/search";

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            // The presence check runs before encoding, so a missing key never reaches the server.
            if (!queryParams.ContainsKey("query")) {
                Debug.LogError("getOrderSearch response failed: query request querystring param is required");
                return;
            }
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new GetOrderSearchResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // Parses the Ok body into StoreV1OrderSearchModel.
                        result.StoreV1OrderSearchModel = JsonHelpers.AutoDeserialize<StoreV1OrderSearchModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Logs failures with the status and body.
                        Debug.LogError("getOrderSearch response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Retrieve a order
        */
        public void getOrderById(GetOrderByIdPathObject pathParams, Dictionary<string, string> queryParams, Action<GetOrderByIdResult> callback = null)
        {
            // Reads one order by id. No token overload exists, and failures are logged.
            string path = "/store/v1/orders/{id}";
            if (pathParams.id == null) {
                Debug.LogError("getOrderById response failed: id request path param is required");
                return;
            }
            // An id "o-1" gives "/store/v1/orders/o-1", the same template deleteOrder uses.
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new GetOrderByIdResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // The Ok body is parsed into StoreV1OrderModel, the order model most order
                        // calls here share.
                        result.StoreV1OrderModel = JsonHelpers.AutoDeserialize<StoreV1OrderModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // A failed read is logged and still handed to the callback.
                        Debug.LogError("getOrderById response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Retrieve a order
        */
        public void getOrderById(GetOrderByIdPathObject pathParams, Action<GetOrderByIdResult> callback = null)
        {
            // Short form that reads the order with no query string.
            this.getOrderById(pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Start Order
        */
        public void postStartOrder(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, string sessionToken, Dictionary<string, string> queryParams, Action<PostStartOrderResult> callback = null)
        {
            // Starting an order posts the item request with a session token. There is no
            // token-less overload and no path parameter, and success is 201 with the new order in
            // the result.
            string path = "/store/v1/orders/start";
            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // This post overload takes the token and 2 after the content type, where token-less
            // posts pass 3 in that position.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(storeV1OrderItemRequestModel).ToString(), "application/json", sessionToken, 2, (seamResponse) =>
            {
                var result = new PostStartOrderResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case 201:
                        // The created order is parsed into StoreV1OrderModel, the same model the
                        // item add, modify and delete calls return.
                        result.StoreV1OrderModel = JsonHelpers.AutoDeserialize<StoreV1OrderModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // A failed start is logged with its status and body.
                        Debug.LogError("postStartOrder response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Start Order
        */
        public void postStartOrder(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, string sessionToken, Action<PostStartOrderResult> callback = null)
        {
            // Forwards the item request and token with an empty query dictionary.
            this.postStartOrder(storeV1OrderItemRequestModel, sessionToken, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Add or modify an item on the order
        */
        public void putModifyOrderItem(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, PutModifyOrderItemPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<PutModifyOrderItemResult> callback = null)
        {
            // Modifying an item addresses both the order and the item, so the template has two
            // placeholders.
            string path = "/store/v1/orders/{id}/items/{sku}";
            // The id is checked and substituted first. If sku is then missing the method still
            // returns before any request, so a half-filled path is never sent.
            if (pathParams.id == null) {
                Debug.LogError("putModifyOrderItem response failed: id request path param is required");
                return;
            }
            path = path.Replace("{id}", pathParams.id);
            if (pathParams.sku == null) {
                Debug.LogError("putModifyOrderItem response failed: sku request path param is required");
                return;
            }
            // An id "o-1" and sku "hat-01" give "/store/v1/orders/o-1/items/hat-01".
            path = path.Replace("{sku}", pathParams.sku);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends a PUT with the serialized item request, the session token and 2.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(seamClient, path + queryString, JsonHelpers.Serialize(storeV1OrderItemRequestModel).ToString(), "application/json", sessionToken, 2, (seamResponse) =>
            {
                var result = new PutModifyOrderItemResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // Ok means the item change was accepted, and the body is parsed into the
                        // order model.
                        result.StoreV1OrderModel = JsonHelpers.AutoDeserialize<StoreV1OrderModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Logs a failed modification before calling back.
                        Debug.LogError("putModifyOrderItem response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Add or modify an item on the order
        */
        public void putModifyOrderItem(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, PutModifyOrderItemPathObject pathParams, Dictionary<string, string> queryParams, Action<PutModifyOrderItemResult> callback = null)
        {
            // Token-less item modification with the same two path checks.
            string path = "/store/v1/orders/{id}/items/{sku}";
            if (pathParams.id == null) {
                Debug.LogError("putModifyOrderItem response failed: id request path param is required");
                return;
            }
            path = path.Replace("{id}", pathParams.id);
            // As above, a null sku aborts after the id has already been substituted, with no
            // request sent.
            if (pathParams.sku == null) {
                Debug.LogError("putModifyOrderItem response failed: sku request path param is required");
                return;
            }
            path = path.Replace("{sku}", pathParams.sku);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Issues the PUT with 3 and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(seamClient, path + queryString, JsonHelpers.Serialize(storeV1OrderItemRequestModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                var result = new PutModifyOrderItemResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1OrderModel = JsonHelpers.AutoDeserialize<StoreV1OrderModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Non-Ok responses reach the callback without a log.
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Add or modify an item on the order
        */
        public void putModifyOrderItem(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, PutModifyOrderItemPathObject pathParams, Action<PutModifyOrderItemResult> callback = null)
        {
            // Forwards to the token-less overload with an empty dictionary.
            this.putModifyOrderItem(storeV1OrderItemRequestModel, pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Add or modify an item on the order
        */
        public void putModifyOrderItem(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, PutModifyOrderItemPathObject pathParams, string sessionToken, Action<PutModifyOrderItemResult> callback = null)
        {
            // Forwards to the token overload with an empty dictionary, so the token is still sent.
            this.putModifyOrderItem(storeV1OrderItemRequestModel, pathParams, sessionToken, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Add an item to the order
        */
        public void putAddOrderItem(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, PutAddOrderItemPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<PutAddOrderItemResult> callback = null)
        {
            // Adding targets '/store/v1/orders/{id}/items' with only the order id in the path.
            // Modify, by contrast, also puts a sku in the path.
            string path = "/store/v1/orders/{id}/items";
            if (pathParams.id == null) {
                Debug.LogError("putAddOrderItem response failed: id request path param is required");
                return;
            }
            // An id "o-1" gives "/store/v1/orders/o-1/items".
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends a PUT, not a POST, with the serialized item request, the session token and 2.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(seamClient, path + queryString, JsonHelpers.Serialize(storeV1OrderItemRequestModel).ToString(), "application/json", sessionToken, 2, (seamResponse) =>
            {
                var result = new PutAddOrderItemResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Ok fills the order model with the body of the response.
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1OrderModel = JsonHelpers.AutoDeserialize<StoreV1OrderModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Logs a failed add before calling back.
                        Debug.LogError("putAddOrderItem response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Add an item to the order
        */
        public void putAddOrderItem(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, PutAddOrderItemPathObject pathParams, Dictionary<string, string> queryParams, Action<PutAddOrderItemResult> callback = null)
        {
            // Token-less add with the same id check and path.
            string path = "/store/v1/orders/{id}/items";
            if (pathParams.id == null) {
                Debug.LogError("putAddOrderItem response failed: id request path param is required");
                return;
            }
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Issues the PUT with 3 and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(seamClient, path + queryString, JsonHelpers.Serialize(storeV1OrderItemRequestModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                var result = new PutAddOrderItemResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1OrderModel = JsonHelpers.AutoDeserialize<StoreV1OrderModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Failures pass through to the callback without logging.
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Add an item to the order
        */
        public void putAddOrderItem(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, PutAddOrderItemPathObject pathParams, Action<PutAddOrderItemResult> callback = null)
        {
            // Forwards to the token-less add with an empty dictionary.
            this.putAddOrderItem(storeV1OrderItemRequestModel, pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Add an item to the order
        */
        public void putAddOrderItem(StoreV1OrderItemRequestModel storeV1OrderItemRequestModel, PutAddOrderItemPathObject pathParams, string sessionToken, Action<PutAddOrderItemResult> callback = null)
        {
            // Forwards to the token add with an empty dictionary.
            this.putAddOrderItem(storeV1OrderItemRequestModel, pathParams, sessionToken, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Confirm order
        */
        public void postConfirmOrder(PostConfirmOrderPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<PostConfirmOrderResult> callback = null)
        {
            // Confirming an order posts with no body. Only a token overload exists, plus its short
            // form.
            string path = "/store/v1/orders/{id}/confirm";
            if (pathParams.id == null) {
                Debug.LogError("postConfirmOrder response failed: id request path param is required");
                return;
            }
            // An id "o-1" gives "/store/v1/orders/o-1/confirm".
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Passes a null body and an empty content type, so nothing is serialized, followed by
            // the session token and 2.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, null, "", sessionToken, 2, (seamResponse) =>
            {
                var result = new PostConfirmOrderResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Every status goes to the callback unparsed and unlogged; the order is not
                    // returned here.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Confirm order
        */
        public void postConfirmOrder(PostConfirmOrderPathObject pathParams, string sessionToken, Action<PostConfirmOrderResult> callback = null)
        {
            // Forwards the token with an empty query dictionary.
            this.postConfirmOrder(pathParams, sessionToken, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Retry confirming order
        */
        public void postRetryComfirmationOrder(PostRetryComfirmationOrderPathObject pathParams, Dictionary<string, string> queryParams, Action<PostRetryComfirmationOrderResult> callback = null)
        {
            // Retrying confirmation posts to the '/reconfirm' sub-route with no token and no body.
            string path = "/store/v1/orders/{id}/reconfirm";
            if (pathParams.id == null) {
                Debug.LogError("postRetryComfirmationOrder response failed: id request path param is required");
                return;
            }
            // An id "o-1" gives "/store/v1/orders/o-1/reconfirm".
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends a null body with an empty content type and 3.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, null, "", 3, (seamResponse) =>
            {
                var result = new PostRetryComfirmationOrderResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Only the default branch exists, so the caller judges the outcome from
                    // result.SeamResponse.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Retry confirming order
        */
        public void postRetryComfirmationOrder(PostRetryComfirmationOrderPathObject pathParams, Action<PostRetryComfirmationOrderResult> callback = null)
        {
            // Short form of the retry with no query string.
            this.postRetryComfirmationOrder(pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Cancel Order
        */
        public void postCancelOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCancelOrderPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<PostCancelOrderResult> callback = null)
        {
            // Cancelling posts a StoreV1OrderFinishModel to '/cancel' with the session token.
            string path = "/store/v1/orders/{id}/cancel";
            if (pathParams.id == null) {
                Debug.LogError("postCancelOrder response failed: id request path param is required");
                return;
            }
            // An id "o-1" gives "/store/v1/orders/o-1/cancel".
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // The finish model is serialized as JSON and sent with the token and 2.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(storeV1OrderFinishModel).ToString(), "application/json", sessionToken, 2, (seamResponse) =>
            {
                var result = new PostCancelOrderResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // No status is parsed or logged; every response goes to the callback as is.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Cancel Order
        */
        public void postCancelOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCancelOrderPathObject pathParams, Dictionary<string, string> queryParams, Action<PostCancelOrderResult> callback = null)
        {
            // Token-less cancel with the same body and path.
            string path = "/store/v1/orders/{id}/cancel";
            if (pathParams.id == null) {
                Debug.LogError("postCancelOrder response failed: id request path param is required");
                return;
            }
            // The id is substituted as passed, after the null check has passed.
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends the serialized finish model with 3 and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(storeV1OrderFinishModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                var result = new PostCancelOrderResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // As in the token overload, all statuses pass straight through.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Cancel Order
        */
        public void postCancelOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCancelOrderPathObject pathParams, Action<PostCancelOrderResult> callback = null)
        {
            // Forwards to the token-less cancel with an empty dictionary.
            this.postCancelOrder(storeV1OrderFinishModel, pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Cancel Order
        */
        public void postCancelOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCancelOrderPathObject pathParams, string sessionToken, Action<PostCancelOrderResult> callback = null)
        {
            // Forwards to the token cancel with an empty dictionary.
            this.postCancelOrder(storeV1OrderFinishModel, pathParams, sessionToken, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Start Verification Order
        */
        public void postVerifyOrder(StoreV1OrderVerifyModel storeV1OrderVerifyModel, string sessionToken, Dictionary<string, string> queryParams, Action<PostVerifyOrderResult> callback = null)
        {
            // Verification posts a StoreV1OrderVerifyModel to '/store/v1/orders/verify'. It has no
            // path parameter, and there is only a token overload.
            string path = "/store/v1/orders/verify";
            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Serializes the verify model and sends it with the session token and 2.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(storeV1OrderVerifyModel).ToString(), "application/json", sessionToken, 2, (seamResponse) =>
            {
                var result = new PostVerifyOrderResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // The response is never parsed here; the callback always gets the bare result.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Start Verification Order
        */
        public void postVerifyOrder(StoreV1OrderVerifyModel storeV1OrderVerifyModel, string sessionToken, Action<PostVerifyOrderResult> callback = null)
        {
            // Forwards the token with an empty query dictionary.
            this.postVerifyOrder(storeV1OrderVerifyModel, sessionToken, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Retry verifing order
        */
        public void postRetryVerificationOrder(PostRetryVerificationOrderPathObject pathParams, Dictionary<string, string> queryParams, Action<PostRetryVerificationOrderResult> callback = null)
        {
            // Retrying verification posts to '/reverify' for one order, with no token and no body.
            string path = "/store/v1/orders/{id}/reverify";
            if (pathParams.id == null) {
                Debug.LogError("postRetryVerificationOrder response failed: id request path param is required");
                return;
            }
            // An id "o-1" gives "/store/v1/orders/o-1/reverify".
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends a null body with an empty content type and 3.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, null, "", 3, (seamResponse) =>
            {
                var result = new PostRetryVerificationOrderResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // All statuses reach the callback unparsed and unlogged.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Retry verifing order
        */
        public void postRetryVerificationOrder(PostRetryVerificationOrderPathObject pathParams, Action<PostRetryVerificationOrderResult> callback = null)
        {
            // Short form of the verification retry.
            this.postRetryVerificationOrder(pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Refund Order
        */
        public void postRefundOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostRefundOrderPathObject pathParams, Dictionary<string, string> queryParams, Action<PostRefundOrderResult> callback = null)
        {
            // Refunding posts a finish model to '/refund'. Only a token-less form exists.
            string path = "/store/v1/orders/{id}/refund";
            if (pathParams.id == null) {
                Debug.LogError("postRefundOrder response failed: id request path param is required");
                return;
            }
            // An id "o-1" gives "/store/v1/orders/o-1/refund".
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // The finish model is serialized into the body and sent with 3.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(storeV1OrderFinishModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                var result = new PostRefundOrderResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // The result carries only the raw response for every status.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Refund Order
        */
        public void postRefundOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostRefundOrderPathObject pathParams, Action<PostRefundOrderResult> callback = null)
        {
            // Short form of the refund with no query string.
            this.postRefundOrder(storeV1OrderFinishModel, pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Close Order
        */
        public void postCloseOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCloseOrderPathObject pathParams, Dictionary<string, string> queryParams, Action<PostCloseOrderResult> callback = null)
        {
            // Closing posts a finish model to '/close', token-less like refund.
            string path = "/store/v1/orders/{id}/close";
            if (pathParams.id == null) {
                Debug.LogError("postCloseOrder response failed: id request path param is required");
                return;
            }
            // An id "o-1" gives "/store/v1/orders/o-1/close".
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends the serialized finish model with 3.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(storeV1OrderFinishModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                var result = new PostCloseOrderResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // No parsing or logging happens; the caller checks the status code on the
                    // result.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Close Order
        */
        public void postCloseOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCloseOrderPathObject pathParams, Action<PostCloseOrderResult> callback = null)
        {
            // Short form of close with no query string.
            this.postCloseOrder(storeV1OrderFinishModel, pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Complete Order
        */
        public void postCompleteOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCompleteOrderPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<PostCompleteOrderResult> callback = null)
        {
            // Completing posts a finish model to '/complete' and has both token and token-less
            // forms.
            string path = "/store/v1/orders/{id}/complete";
            if (pathParams.id == null) {
                Debug.LogError("postCompleteOrder response failed: id request path param is required");
                return;
            }
            // An id "o-1" gives "/store/v1/orders/o-1/complete".
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends the serialized finish model with the session token and 2.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(storeV1OrderFinishModel).ToString(), "application/json", sessionToken, 2, (seamResponse) =>
            {
                var result = new PostCompleteOrderResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Every status is passed on without parsing or logging.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Complete Order
        */
        public void postCompleteOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCompleteOrderPathObject pathParams, Dictionary<string, string> queryParams, Action<PostCompleteOrderResult> callback = null)
        {
            // Token-less completion with the same id check and body.
            string path = "/store/v1/orders/{id}/complete";
            if (pathParams.id == null) {
                Debug.LogError("postCompleteOrder response failed: id request path param is required");
                return;
            }
            // The id is substituted into the template as passed.
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Issues the POST with 3 and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(storeV1OrderFinishModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                var result = new PostCompleteOrderResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // As with the token form, all responses go straight to the callback.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Complete Order
        */
        public void postCompleteOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCompleteOrderPathObject pathParams, Action<PostCompleteOrderResult> callback = null)
        {
            // Forwards to the token-less completion with an empty dictionary.
            this.postCompleteOrder(storeV1OrderFinishModel, pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Complete Order
        */
        public void postCompleteOrder(StoreV1OrderFinishModel storeV1OrderFinishModel, PostCompleteOrderPathObject pathParams, string sessionToken, Action<PostCompleteOrderResult> callback = null)
        {
            // Forwards to the token completion with an empty dictionary.
            this.postCompleteOrder(storeV1OrderFinishModel, pathParams, sessionToken, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Delete Item from Order
        */
        public void deleteOrderItem(DeleteOrderItemPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<DeleteOrderItemResult> callback = null)
        {
            // Removing an item uses the same two-placeholder template as putModifyOrderItem, with
            // DELETE instead of PUT.
            string path = "/store/v1/orders/{id}/items/{sku}";
            // The id check comes first; a null id stops before the sku is examined.
            if (pathParams.id == null) {
                Debug.LogError("deleteOrderItem response failed: id request path param is required");
                return;
            }
            path = path.Replace("{id}", pathParams.id);
            if (pathParams.sku == null) {
                Debug.LogError("deleteOrderItem response failed: sku request path param is required");
                return;
            }
            // An id "o-1" and sku "hat-01" give "/store/v1/orders/o-1/items/hat-01".
            path = path.Replace("{sku}", pathParams.sku);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends the DELETE with the session token and 2.
            SeamMonobehavior.RunCoroutine(SeamRequest.delete(seamClient, path + queryString, sessionToken, 2, (seamResponse) =>
            {
                var result = new DeleteOrderItemResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Unlike the entity deletes, this one has an Ok case and returns the updated
                    // order in the result.
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1OrderModel = JsonHelpers.AutoDeserialize<StoreV1OrderModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Logs a failed item removal with its status and body.
                        Debug.LogError("deleteOrderItem response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Delete Item from Order
        */
        public void deleteOrderItem(DeleteOrderItemPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteOrderItemResult> callback = null)
        {
            // Token-less item removal with the same id and sku checks.
            string path = "/store/v1/orders/{id}/items/{sku}";
            if (pathParams.id == null) {
                Debug.LogError("deleteOrderItem response failed: id request path param is required");
                return;
            }
            path = path.Replace("{id}", pathParams.id);
            if (pathParams.sku == null) {
                Debug.LogError("deleteOrderItem response failed: sku request path param is required");
                return;
            }
            // The sku is substituted only after both checks have passed.
            path = path.Replace("{sku}", pathParams.sku);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Issues the DELETE with 3 and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.delete(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new DeleteOrderItemResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1OrderModel = JsonHelpers.AutoDeserialize<StoreV1OrderModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    // Non-Ok responses are passed on without a log.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Delete Item from Order
        */
        public void deleteOrderItem(DeleteOrderItemPathObject pathParams, Action<DeleteOrderItemResult> callback = null)
        {
            // Forwards to the token-less removal with an empty dictionary.
            this.deleteOrderItem(pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Delete Item from Order
        */
        public void deleteOrderItem(DeleteOrderItemPathObject pathParams, string sessionToken, Action<DeleteOrderItemResult> callback = null)
        {
            // Forwards to the token removal with an empty dictionary.
            this.deleteOrderItem(pathParams, sessionToken, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Delete Order
        */
        public void deleteOrder(DeleteOrderPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteOrderResult> callback = null)
        {
            // Deleting a whole order targets the same template as getOrderById, with the DELETE
            // verb.
            string path = "/store/v1/orders/{id}";
            if (pathParams.id == null) {
                Debug.LogError("deleteOrder response failed: id request path param is required");
                return;
            }
            // An id "o-1" targets "/store/v1/orders/o-1".
            path = path.Replace("{id}", pathParams.id);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends the DELETE with 3 and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.delete(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new DeleteOrderResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Every status is handed back unparsed and unlogged.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Delete Order
        */
        public void deleteOrder(DeleteOrderPathObject pathParams, Action<DeleteOrderResult> callback = null)
        {
            // Short form of the order delete.
            this.deleteOrder(pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Upsert Inventory Item
        */
        public void addInventoryItem(StoreV1InventoryItemModel storeV1InventoryItemModel, Dictionary<string, string> queryParams, Action<AddInventoryItemResult> callback = null)
        {
            // Adding an inventory item posts to '/store/v1/inventory/item' with no path parameter;
            // success is 201.
            string path = "/store/v1/inventory/item";
            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Serializes the inventory item and posts it with 3.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(storeV1InventoryItemModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                var result = new AddInventoryItemResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Only 201 fills StoreV1InventoryItemModel; an Ok response is treated as a
                    // failure by this switch.
                    case 201:
                        result.StoreV1InventoryItemModel = JsonHelpers.AutoDeserialize<StoreV1InventoryItemModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Logs failed additions with their status and body.
                        Debug.LogError("addInventoryItem response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Upsert Inventory Item
        */
        public void addInventoryItem(StoreV1InventoryItemModel storeV1InventoryItemModel, Action<AddInventoryItemResult> callback = null)
        {
            // Short form of the inventory add.
            this.addInventoryItem(storeV1InventoryItemModel, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Retrieve inventory.
        */
        public void retrieveInventory(RetrieveInventoryPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<RetrieveInventoryResult> callback = null)
        {
            // Reading inventory for one product uses the productId placeholder. Both token and
            // token-less forms exist.
            string path = "/store/v1/inventory/item/{productId}";
            if (pathParams.productId == null) {
                Debug.LogError("retrieveInventory response failed: productId request path param is required");
                return;
            }
            // A productId "p-9" gives "/store/v1/inventory/item/p-9".
            path = path.Replace("{productId}", pathParams.productId);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends the GET with the session token and 2.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, sessionToken, 2, (seamResponse) =>
            {
                var result = new RetrieveInventoryResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // The Ok body is parsed into a single StoreV1InventoryItemModel.
                        result.StoreV1InventoryItemModel = JsonHelpers.AutoDeserialize<StoreV1InventoryItemModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // A failed read is logged.
                        Debug.LogError("retrieveInventory response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Retrieve inventory.
        */
        public void retrieveInventory(RetrieveInventoryPathObject pathParams, Dictionary<string, string> queryParams, Action<RetrieveInventoryResult> callback = null)
        {
            // Token-less inventory read with the same productId check.
            string path = "/store/v1/inventory/item/{productId}";
            if (pathParams.productId == null) {
                Debug.LogError("retrieveInventory response failed: productId request path param is required");
                return;
            }
            // The productId is substituted exactly as in the token form.
            path = path.Replace("{productId}", pathParams.productId);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Issues the GET with 3 and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new RetrieveInventoryResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1InventoryItemModel = JsonHelpers.AutoDeserialize<StoreV1InventoryItemModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    // No log is written for failures here.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Get User Inventory
        */
        public void getUserInventory(GetUserInventoryPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetUserInventoryResult> callback = null)
        {
            // A user's inventory is paged through path values, with skip and limit both required.
            string path = "/store/v1/inventory/user/{skip}/{limit}";
            // Checks skip, substitutes it, then checks limit. Both are strings, so the caller
            // formats the numbers: skip "20" and limit "10" give "/store/v1/inventory/user/20/10".
            if (pathParams.skip == null) {
                Debug.LogError("getUserInventory response failed: skip request path param is required");
                return;
            }
            path = path.Replace("{skip}", pathParams.skip);
            if (pathParams.limit == null) {
                Debug.LogError("getUserInventory response failed: limit request path param is required");
                return;
            }
            // limit is substituted only after its own null check; a null limit returns with skip
            // already in place but nothing sent.
            path = path.Replace("{limit}", pathParams.limit);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends the GET with the session token and 2. This is the only form of this call.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, sessionToken, 2, (seamResponse) =>
            {
                var result = new GetUserInventoryResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // The Ok body is parsed into StoreV1InventoryItemsModel, the list form of
                        // the inventory model.
                        result.StoreV1InventoryItemsModel = JsonHelpers.AutoDeserialize<StoreV1InventoryItemsModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // A failed page read is logged before the callback.
                        Debug.LogError("getUserInventory response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Update Inventory
        */
        public void putInventoryUpdate(StoreV1InventoryItemModel storeV1InventoryItemModel, PutInventoryUpdatePathObject pathParams, Dictionary<string, string> queryParams, Action<PutInventoryUpdateResult> callback = null)
        {
            // Inventory update shares the productId template with retrieveInventory, using PUT
            // with a JSON body.
            string path = "/store/v1/inventory/item/{productId}";
            if (pathParams.productId == null) {
                Debug.LogError("putInventoryUpdate response failed: productId request path param is required");
                return;
            }
            // A productId "p-9" targets "/store/v1/inventory/item/p-9".
            path = path.Replace("{productId}", pathParams.productId);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends the serialized inventory item with 3 and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(seamClient, path + queryString, JsonHelpers.Serialize(storeV1InventoryItemModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                var result = new PutInventoryUpdateResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Ok fills the inventory item model from the response.
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1InventoryItemModel = JsonHelpers.AutoDeserialize<StoreV1InventoryItemModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Logs a failed update.
                        Debug.LogError("putInventoryUpdate response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Update Inventory
        */
        public void putInventoryUpdate(StoreV1InventoryItemModel storeV1InventoryItemModel, PutInventoryUpdatePathObject pathParams, Action<PutInventoryUpdateResult> callback = null)
        {
            // Short form of the inventory update.
            this.putInventoryUpdate(storeV1InventoryItemModel, pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Retrieve a list of inventory which can match name of the product or category link.
        */
        public void getInventorySearch(string sessionToken, Dictionary<string, string> queryParams, Action<GetInventorySearchResult> callback = null)
        {
            // Inventory search requires "query" and, in this form, sends a session token.
            string path = "/store/v1/inventory/search";

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            // A missing "query" key logs and returns with no callback and no request.
            if (!queryParams.ContainsKey("query")) {
                Debug.LogError("getInventorySearch response failed: query request querystring param is required");
                return;
            }
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends the GET with the session token and 2.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, sessionToken, 2, (seamResponse) =>
            {
                var result = new GetInventorySearchResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // Parses the Ok body into StoreV1InventorySearchModel.
                        result.StoreV1InventorySearchModel = JsonHelpers.AutoDeserialize<StoreV1InventorySearchModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Logs a failed search.
                        Debug.LogError("getInventorySearch response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Retrieve a list of inventory which can match name of the product or category link.
        */
        public void getInventorySearch(Dictionary<string, string> queryParams, Action<GetInventorySearchResult> callback = null)
        {
            // Token-less inventory search with the same "query" requirement.
            string path = "/store/v1/inventory/search";

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            // The same presence-only check on "query" applies here.
            if (!queryParams.ContainsKey("query")) {
                Debug.LogError("getInventorySearch response failed: query request querystring param is required");
                return;
            }
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Issues the GET with 3 and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new GetInventorySearchResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1InventorySearchModel = JsonHelpers.AutoDeserialize<StoreV1InventorySearchModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    // Failures are passed on without logging.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Consume from Inventory Item
        */
        public void consumeInventoryItem(ConsumeInventoryItemPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<ConsumeInventoryItemResult> callback = null)
        {
            // Consuming posts to '/store/v1/inventory/consume/{productId}' with no body.
            string path = "/store/v1/inventory/consume/{productId}";
            if (pathParams.productId == null) {
                Debug.LogError("consumeInventoryItem response failed: productId request path param is required");
                return;
            }
            // A productId "p-9" gives "/store/v1/inventory/consume/p-9".
            path = path.Replace("{productId}", pathParams.productId);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends a null body with an empty content type, then the session token and 2.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, null, "", sessionToken, 2, (seamResponse) =>
            {
                var result = new ConsumeInventoryItemResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // On Ok the body is parsed into the inventory item model, so the caller sees
                    // the item as the server returns it after the call.
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1InventoryItemModel = JsonHelpers.AutoDeserialize<StoreV1InventoryItemModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Logs a failed consumption.
                        Debug.LogError("consumeInventoryItem response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Consume from Inventory Item
        */
        public void consumeInventoryItem(ConsumeInventoryItemPathObject pathParams, Dictionary<string, string> queryParams, Action<ConsumeInventoryItemResult> callback = null)
        {
            // Token-less consumption with the same productId check.
            string path = "/store/v1/inventory/consume/{productId}";
            if (pathParams.productId == null) {
                Debug.LogError("consumeInventoryItem response failed: productId request path param is required");
                return;
            }
            // The productId is substituted as passed.
            path = path.Replace("{productId}", pathParams.productId);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends a null body with an empty content type and 3.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, null, "", 3, (seamResponse) =>
            {
                var result = new ConsumeInventoryItemResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1InventoryItemModel = JsonHelpers.AutoDeserialize<StoreV1InventoryItemModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    // No log is written for failures in this form.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Grant Product
        */
        public void grantProducts(StoreV1RequestGrantModel storeV1RequestGrantModel, Dictionary<string, string> queryParams, Action<GrantProductsResult> callback = null)
        {
            // Granting products posts a StoreV1RequestGrantModel to '/store/v1/products/grant'.
            // Success is Ok, not 201.
            string path = "/store/v1/products/grant";
            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Serializes the grant request and posts it with 3.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(storeV1RequestGrantModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                var result = new GrantProductsResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // The Ok body is parsed into StoreV1ResponseGrantModel, a response model
                    // distinct from the request model that was sent.
                    case SeamHttpStatusCodes.Ok:
                        result.StoreV1ResponseGrantModel = JsonHelpers.AutoDeserialize<StoreV1ResponseGrantModel>(seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                    default:
                        // Logs a failed grant before calling back.
                        Debug.LogError("grantProducts response failed: (" + seamResponse.ResponseCode +")  "+ seamResponse.Json);
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Grant Product
        */
        public void grantProducts(StoreV1RequestGrantModel storeV1RequestGrantModel, Action<GrantProductsResult> callback = null)
        {
            // Short form of the grant with no query string.
            this.grantProducts(storeV1RequestGrantModel, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Grant Infinite Inventory
        */
        public void batchGrantProducts(StoreV1BatchGrantModel storeV1BatchGrantModel, Dictionary<string, string> queryParams, Action<BatchGrantProductsResult> callback = null)
        {
            // Batch granting posts a StoreV1BatchGrantModel to '/grant/batch'; its response is
            // never parsed.
            string path = "/store/v1/products/grant/batch";
            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Serializes the batch model and posts it with 3.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + queryString, JsonHelpers.Serialize(storeV1BatchGrantModel).ToString(), "application/json", 3, (seamResponse) =>
            {
                var result = new BatchGrantProductsResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // All statuses go to the callback unparsed and unlogged.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Grant Infinite Inventory
        */
        public void batchGrantProducts(StoreV1BatchGrantModel storeV1BatchGrantModel, Action<BatchGrantProductsResult> callback = null)
        {
            // Short form of the batch grant.
            this.batchGrantProducts(storeV1BatchGrantModel, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Delete Inventory Item
        */
        public void deleteInventoryItem(DeleteInventoryItemPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteInventoryItemResult> callback = null)
        {
            // Removing one inventory item needs both a productId and a userId in the path.
            string path = "/store/v1/inventory/item/{productId}/{userId}";
            // productId is checked and substituted before userId is examined.
            if (pathParams.productId == null) {
                Debug.LogError("deleteInventoryItem response failed: productId request path param is required");
                return;
            }
            path = path.Replace("{productId}", pathParams.productId);
            if (pathParams.userId == null) {
                Debug.LogError("deleteInventoryItem response failed: userId request path param is required");
                return;
            }
            // A productId "p-9" and userId "u-3" give "/store/v1/inventory/item/p-9/u-3".
            path = path.Replace("{userId}", pathParams.userId);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends the DELETE with 3 and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.delete(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new DeleteInventoryItemResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Only the default branch exists, so the outcome is read from
                    // result.SeamResponse.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Delete Inventory Item
        */
        public void deleteInventoryItem(DeleteInventoryItemPathObject pathParams, Action<DeleteInventoryItemResult> callback = null)
        {
            // Short form of the inventory item delete.
            this.deleteInventoryItem(pathParams, new Dictionary<string, string>(){}, callback);
        }

        /**
        * Delete User Inventory
        */
        public void deleteUserInventory(DeleteUserInventoryPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteUserInventoryResult> callback = null)
        {
            // Clearing a user's inventory targets '/store/v1/inventory/{userId}', with userId
            // required.
            string path = "/store/v1/inventory/{userId}";
            if (pathParams.userId == null) {
                Debug.LogError("deleteUserInventory response failed: userId request path param is required");
                return;
            }
            // A userId "u-3" gives "/store/v1/inventory/u-3".
            path = path.Replace("{userId}", pathParams.userId);

            //QueryString setup
            string queryString = "";
            List<string> paramList = new List<string>();
            foreach (KeyValuePair<string, string> pair in queryParams)
            {
                paramList.Add(String.Format("{0}={1}", Uri.EscapeDataString(pair.Key), Uri.EscapeDataString(pair.Value)));
            }
            if (paramList.Count > 0)
            {
                queryString = "?" + String.Join("&", paramList.ToArray());
            }

            // Sends the DELETE with 3 and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.delete(seamClient, path + queryString, 3, (seamResponse) =>
            {
                var result = new DeleteUserInventoryResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Every status goes to the callback unparsed and unlogged.
                    default:
                        if (callback != null)
                        {
                            callback(result);
                        }
                        break;
                }
            }));
        }

        /**
        * Delete User Inventory
        */
        public void deleteUserInventory(DeleteUserInventoryPathObject pathParams, Action<DeleteUserInventoryResult> callback = null)
        {
            // Short form of the user inventory delete with no query string.
            this.deleteUserInventory(pathParams, new Dictionary<string, string>(){}, callback);
        }
    }
}
