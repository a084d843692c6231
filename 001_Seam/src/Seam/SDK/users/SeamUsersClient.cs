/*
 * Sends user-account requests through one SeamClient. Each full overload builds its URL path,
 * appends an escaped query string, and passes a SeamRequest call to SeamMonobehavior.RunCoroutine
 * together with a response lambda. That lambda wraps the SeamResponse in a per-endpoint result,
 * deserializes a model only for the status codes it lists, and hands the result to the optional
 * callback, since every request method returns void. Shorter overloads forward an empty query
 * dictionary. Overloads that take a token use AuthType.SessionToken; the rest use AuthType.Any or
 * AuthType.Client. A missing required value logs an error and returns with no request and no
 * callback.
 */
using System;
using System.Collections.Generic;

using Seam.SDK.users;
using Seam.SDK.users.Path;
using Seam.SDK.users.Query;

// Types
using Seam.SDK.Core;
using Seam.SDK.Utils.Json;

// Models
using Seam.SDK.users.Model;
using Newtonsoft.Json;

// Result
using Seam.SDK.users.Result;

namespace Seam.SDK.users
{
    /**
     * SeamClient implementation for the users API.
     *
     * @namespace users
     */
    public class SeamUsersClient : SeamUsers
    {
        /// <summary>
        /// Every request and the OperateAsMaster setter go through this one reference. It is
        /// assigned once in the constructor and never reassigned in this class, so all calls act on
        /// the instance the caller supplied rather than on a copy.
        /// </summary>
        private SeamClient seamClient;

        /// <summary>
        /// The reference is stored as given, with no null check. If a null client is passed,
        /// setting OperateAsMaster later throws NullReferenceException.
        /// </summary>
        public SeamUsersClient(SeamClient seamClient)
        {
            this.seamClient = seamClient;
        }

        /// <summary>
        /// This property is write-only and has no getter here. Each assignment is forwarded
        /// straight to the SeamClient, so this class keeps no copy of the flag that could disagree
        /// with the client's own value.
        /// </summary>
        public bool OperateAsMaster
        {
            set { this.seamClient.OperateAsMaster = value; }
        }

        /// <summary>
        /// A static factory that returns a new SeamUsersClientBuilder on every call. No state from
        /// an existing SeamUsersClient is carried into it.
        /// </summary>
        public static SeamUsersClientBuilder Builder()
        {
            return new SeamUsersClientBuilder();
        }
        
        /**
         * Retrieve the balance types for a user.
         */
        public void getUserRetrieveBalance(GetUserRetrieveBalancePathObject pathParams, Dictionary<string, string> queryParams, Action<GetUserRetrieveBalanceResult> callback = null)
        {
            // The template has two placeholders, which are filled one at a time below. The request
            // is built only after both have passed their null checks.
            var path = "/users/balance/{id}/{type}";
            
            // If id is null, the method logs and returns before any request is queued, so the
            // callback is never called. A caller that waits on the callback to finish will
            // therefore not be notified. A null pathParams throws NullReferenceException on this
            // line.
            if (pathParams.id == null)
            {
                UnityEngine.Debug.LogError("getUserRetrieveBalance response failed: id request path param is required");
                return;
            }

            // The id is replaced before type is checked. With id "u1" the path first becomes
            // "/users/balance/u1/{type}", and with type "gold" it becomes
            // "/users/balance/u1/gold".
            path = path.Replace("{id}", pathParams.id);
            // This check runs only after id has passed. When both values are null, the log
            // therefore names id alone.
            if (pathParams.type == null)
            {
                UnityEngine.Debug.LogError("getUserRetrieveBalance response failed: type request path param is required");
                return;
            }

            path = path.Replace("{type}", pathParams.type);
            // qs stays empty unless at least one pair is added below. An empty dictionary
            // therefore leaves the path exactly as built above.
            var qs = "";
            var qsValues = new List<string>();
            // Each key and each value goes through Uri.EscapeDataString, so an "=" or "&" inside a
            // value is percent-encoded rather than splitting the pair. For example, {"query":
            // "level=5", "limit": "10"} gives "query=level%3D5" and "limit=10". Pairs follow the
            // dictionary's enumeration order. A null dictionary throws NullReferenceException at
            // the foreach, and a null value throws ArgumentNullException from EscapeDataString.
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            // The pairs are joined with "&" behind a single "?". The two pairs above give
            // "?query=level%3D5&limit=10", and when there are no pairs the "?" is left out.
            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // This is a GET with AuthType.Any and no token argument. The method itself returns
            // void, so the outcome reaches the caller only through this lambda.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + qs, AuthType.Any, (SeamResponse seamResponse) => {
                // A new result object is created for each response and always carries the raw
                // SeamResponse. Callers can therefore read ResponseCode and Json even when no
                // model was parsed.
                var result = new GetUserRetrieveBalanceResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Only this status fills UserBalanceModel from the response Json. Any other
                    // code falls to default and leaves the model unassigned.
                    case SeamHttpStatusCodes.Ok:
                        result.UserBalanceModel = JsonHelpers.AutoDeserialize<UserBalanceModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    // The failure is logged with its code and raw Json, and then the callback
                    // still runs. Callers must check ResponseCode before reading UserBalanceModel,
                    // which this branch does not set.
                    default:
                        UnityEngine.Debug.LogError("getUserRetrieveBalance response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Retrieve the balance types for a user.
         */
        public void getUserRetrieveBalance(GetUserRetrieveBalancePathObject pathParams, Action<GetUserRetrieveBalanceResult> callback = null)
        {
            // This convenience overload passes a new empty dictionary, so the full overload sends
            // the bare path, for example "/users/balance/u1/gold", with no query string.
            this.getUserRetrieveBalance(pathParams, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Creates a user
         */
        public void postUsersCreate(UserModel userModel, Dictionary<string, string> queryParams, Action<PostUsersCreateResult> callback = null)
        {
            // There are no path placeholders and no required query keys, so no validation step
            // comes before the request is built.
            var path = "/users/create";
            
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The model is serialized and turned into a string for the body. It is sent with
            // content type "application/json" and AuthType.Client, and no session token argument
            // is involved.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(userModel).ToString(), "application/json", AuthType.Client, (SeamResponse seamResponse) => {
                var result = new PostUsersCreateResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // The literal 201 is the only status that fills UserModel here. Any other
                    // code, including SeamHttpStatusCodes.Ok, goes to the default branch.
                    case 201:
                        result.UserModel = JsonHelpers.AutoDeserialize<UserModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    // The code and body are logged, and then the callback fires with UserModel
                    // left unassigned, so callers distinguish the outcome by ResponseCode.
                    default:
                        UnityEngine.Debug.LogError("postUsersCreate response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Creates a user
         */
        public void postUsersCreate(UserModel userModel, Action<PostUsersCreateResult> callback = null)
        {
            // This overload forwards an empty dictionary, so the UserModel body is the only input
            // that changes the request.
            this.postUsersCreate(userModel, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Log in a user
         */
        public void postUsersLogin(LoginModel loginModel, Dictionary<string, string> queryParams, Action<PostUsersLoginResult> callback = null)
        {
            // Login follows the same flow as create. The differences are that the body is a
            // LoginModel and that success is matched on SeamHttpStatusCodes.Ok instead of 201.
            var path = "/users/login";
            
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The request is sent under AuthType.Client with no session token, which matches
            // postUsersCreate and postUsersAuthenticate.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(loginModel).ToString(), "application/json", AuthType.Client, (SeamResponse seamResponse) => {
                var result = new PostUsersLoginResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // A successful response fills AuthenticatedModel. Nothing in this method
                    // stores it on seamClient or anywhere else, so keeping whatever it contains
                    // for later calls is the caller's job.
                    case SeamHttpStatusCodes.Ok:
                        result.AuthenticatedModel = JsonHelpers.AutoDeserialize<AuthenticatedModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    default:
                        UnityEngine.Debug.LogError("postUsersLogin response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Log in a user
         */
        public void postUsersLogin(LoginModel loginModel, Action<PostUsersLoginResult> callback = null)
        {
            // This overload forwards an empty query dictionary.
            this.postUsersLogin(loginModel, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Search for a user by search criteria
         */
        public void getUsersSearch(string sessionToken, Dictionary<string, string> queryParams, Action<GetUsersSearchResult> callback = null)
        {
            // This is the session-token variant. The token goes to SeamRequest.get with
            // AuthType.SessionToken, and failures are logged in the default branch, unlike in the
            // tokenless overload below.
            var path = "/users/search";
            
            var qs = "";
            var qsValues = new List<string>();
            // The "query" key must be present, tested with the dictionary's own key comparer; only
            // the key's presence is checked, not its value. Without it the method logs, returns
            // before sending, and never calls back. This endpoint has no shorter overload, so
            // callers always build the dictionary themselves.
            if (!queryParams.ContainsKey("query"))
            {
                UnityEngine.Debug.LogError("getUsersSearch response failed: query request querystring param is required");
                return;
            }
            // Every entry is escaped and sent, not only "query". For example, {"query": "a b",
            // "limit": "5"} becomes "?query=a%20b&limit=5".
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // This GET carries the session token under AuthType.SessionToken. On success the
            // result holds UsersModel.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + qs, sessionToken, AuthType.SessionToken, (SeamResponse seamResponse) => {
                var result = new GetUsersSearchResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.UsersModel = JsonHelpers.AutoDeserialize<UsersModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    // The failing code and body are logged before the callback runs, so the error
                    // reaches the Unity log even when no callback was given.
                    default:
                        UnityEngine.Debug.LogError("getUsersSearch response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Search for a user by search criteria
         */
        public void getUsersSearch(Dictionary<string, string> queryParams, Action<GetUsersSearchResult> callback = null)
        {
            // This tokenless variant requires the same "query" key and builds the query string the
            // same way, but it sends the request with AuthType.Any.
            var path = "/users/search";
            
            var qs = "";
            var qsValues = new List<string>();
            if (!queryParams.ContainsKey("query"))
            {
                UnityEngine.Debug.LogError("getUsersSearch response failed: query request querystring param is required");
                return;
            }
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The request is sent with AuthType.Any and no token argument. Apart from that, the
            // path and query string match the token overload.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + qs, AuthType.Any, (SeamResponse seamResponse) => {
                var result = new GetUsersSearchResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.UsersModel = JsonHelpers.AutoDeserialize<UsersModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    // No log is written in this branch. With a null callback, a failed search here
                    // therefore leaves no trace; with a callback, the only signal is
                    // result.SeamResponse.
                    default:
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }
        
        /**
         * Search for user ids by search criteria
         */
        public void getUsersSearchIds(string sessionToken, Dictionary<string, string> queryParams, Action<GetUsersSearchIdsResult> callback = null)
        {
            // This method has the same contract as getUsersSearch, including the required "query"
            // key. It targets "/users/search/ids" and returns an IdsModel instead of a UsersModel.
            var path = "/users/search/ids";
            
            var qs = "";
            var qsValues = new List<string>();
            if (!queryParams.ContainsKey("query"))
            {
                UnityEngine.Debug.LogError("getUsersSearchIds response failed: query request querystring param is required");
                return;
            }
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // This is a session-token GET. With the example query above the full path is
            // "/users/search/ids?query=a%20b&limit=5".
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + qs, sessionToken, AuthType.SessionToken, (SeamResponse seamResponse) => {
                var result = new GetUsersSearchIdsResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // IdsModel is parsed only for this status; other codes leave it unassigned
                        // and are logged below.
                        result.IdsModel = JsonHelpers.AutoDeserialize<IdsModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    default:
                        UnityEngine.Debug.LogError("getUsersSearchIds response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Search for user ids by search criteria
         */
        public void getUsersSearchIds(Dictionary<string, string> queryParams, Action<GetUsersSearchIdsResult> callback = null)
        {
            // This is the tokenless counterpart. A missing "query" key still logs and aborts
            // without calling back.
            var path = "/users/search/ids";
            
            var qs = "";
            var qsValues = new List<string>();
            if (!queryParams.ContainsKey("query"))
            {
                UnityEngine.Debug.LogError("getUsersSearchIds response failed: query request querystring param is required");
                return;
            }
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // This is an AuthType.Any GET, and its default branch calls back without logging.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + qs, AuthType.Any, (SeamResponse seamResponse) => {
                var result = new GetUsersSearchIdsResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.IdsModel = JsonHelpers.AutoDeserialize<IdsModel>(seamResponse.Json);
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
        
        /**
         * Counts users based on query parameters
         */
        public void getUsersCount(string sessionToken, Dictionary<string, string> queryParams, Action<GetUsersCountResult> callback = null)
        {
            // Counting requires the same "query" key as search, so a dictionary built for
            // getUsersSearch has the shape this method accepts.
            var path = "/users/count";
            
            var qs = "";
            var qsValues = new List<string>();
            if (!queryParams.ContainsKey("query"))
            {
                UnityEngine.Debug.LogError("getUsersCount response failed: query request querystring param is required");
                return;
            }
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // This token GET returns a CountModel on success.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + qs, sessionToken, AuthType.SessionToken, (SeamResponse seamResponse) => {
                var result = new GetUsersCountResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.CountModel = JsonHelpers.AutoDeserialize<CountModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    default:
                        // The log names getUsersCount together with the code and body. The
                        // callback then runs with CountModel unassigned.
                        UnityEngine.Debug.LogError("getUsersCount response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Counts users based on query parameters
         */
        public void getUsersCount(Dictionary<string, string> queryParams, Action<GetUsersCountResult> callback = null)
        {
            // This tokenless variant has the same required "query" key and the same early return
            // without a callback.
            var path = "/users/count";
            
            var qs = "";
            var qsValues = new List<string>();
            if (!queryParams.ContainsKey("query"))
            {
                UnityEngine.Debug.LogError("getUsersCount response failed: query request querystring param is required");
                return;
            }
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + qs, AuthType.Any, (SeamResponse seamResponse) => {
                var result = new GetUsersCountResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.CountModel = JsonHelpers.AutoDeserialize<CountModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    // This branch is silent: the result carries only SeamResponse, and nothing is
                    // logged.
                    default:
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }
        
        /**
         * Update a user's profile.
         */
        public void postUsersUpdate(ProfileModel profileModel, PostUsersUpdatePathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<PostUsersUpdateResult> callback = null)
        {
            // The profile update is sent with POST, and the profile is the body. If uid is
            // missing, the method logs and returns without a request or callback.
            var path = "/users/update/{uid}";
            
            if (pathParams.uid == null)
            {
                UnityEngine.Debug.LogError("postUsersUpdate response failed: uid request path param is required");
                return;
            }

            // For uid "u42" the path becomes "/users/update/u42" before any query string is
            // appended.
            path = path.Replace("{uid}", pathParams.uid);
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The request is a POST with a JSON body and the session token under
            // AuthType.SessionToken. Compared with the tokenless call, the token is inserted
            // between the content type and the auth type.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(profileModel).ToString(), "application/json", sessionToken, AuthType.SessionToken, (SeamResponse seamResponse) => {
                var result = new PostUsersUpdateResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // For this status the updated profile is parsed from the response. Other
                        // codes leave ProfileModel unassigned.
                        result.ProfileModel = JsonHelpers.AutoDeserialize<ProfileModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    default:
                        UnityEngine.Debug.LogError("postUsersUpdate response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Update a user's profile.
         */
        public void postUsersUpdate(ProfileModel profileModel, PostUsersUpdatePathObject pathParams, Dictionary<string, string> queryParams, Action<PostUsersUpdateResult> callback = null)
        {
            // This tokenless POST update uses the same uid check and the same path as the token
            // variant.
            var path = "/users/update/{uid}";
            
            if (pathParams.uid == null)
            {
                UnityEngine.Debug.LogError("postUsersUpdate response failed: uid request path param is required");
                return;
            }

            path = path.Replace("{uid}", pathParams.uid);
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The request uses AuthType.Any with no token, and its default branch does not log.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(profileModel).ToString(), "application/json", AuthType.Any, (SeamResponse seamResponse) => {
                var result = new PostUsersUpdateResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.ProfileModel = JsonHelpers.AutoDeserialize<ProfileModel>(seamResponse.Json);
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

        /**
         * Update a user's profile.
         */
        public void postUsersUpdate(ProfileModel profileModel, PostUsersUpdatePathObject pathParams, Action<PostUsersUpdateResult> callback = null)
        {
            // For (model, pathParams, callback), the empty dictionary selects the tokenless
            // four-argument overload, because a Dictionary argument cannot bind to the string
            // sessionToken parameter.
            this.postUsersUpdate(profileModel, pathParams, new Dictionary<string, string>(), callback);
        }

        /**
         * Update a user's profile.
         */
        public void postUsersUpdate(ProfileModel profileModel, PostUsersUpdatePathObject pathParams, string sessionToken, Action<PostUsersUpdateResult> callback = null)
        {
            // Supplying a token routes the call to the five-argument token overload, with an empty
            // query dictionary.
            this.postUsersUpdate(profileModel, pathParams, sessionToken, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Update a user's profile.
         */
        public void putUsersUpdate(ProfileModel profileModel, PutUsersUpdatePathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<PutUsersUpdateResult> callback = null)
        {
            // This method uses the same path template as postUsersUpdate but sends with
            // SeamRequest.put. It takes a PutUsersUpdatePathObject, and the same rule applies: a
            // null uid aborts without calling back.
            var path = "/users/update/{uid}";
            
            if (pathParams.uid == null)
            {
                UnityEngine.Debug.LogError("putUsersUpdate response failed: uid request path param is required");
                return;
            }

            // As with POST, uid "u42" gives "/users/update/u42".
            path = path.Replace("{uid}", pathParams.uid);
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The request is a PUT with the JSON profile body and the session token under
            // AuthType.SessionToken.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(seamClient, path + qs, JsonHelpers.Serialize(profileModel).ToString(), "application/json", sessionToken, AuthType.SessionToken, (SeamResponse seamResponse) => {
                var result = new PutUsersUpdateResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // ProfileModel is filled only for this status.
                        result.ProfileModel = JsonHelpers.AutoDeserialize<ProfileModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    default:
                        UnityEngine.Debug.LogError("putUsersUpdate response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Update a user's profile.
         */
        public void putUsersUpdate(ProfileModel profileModel, PutUsersUpdatePathObject pathParams, Dictionary<string, string> queryParams, Action<PutUsersUpdateResult> callback = null)
        {
            // This is the tokenless PUT variant, with the same uid requirement.
            var path = "/users/update/{uid}";
            
            if (pathParams.uid == null)
            {
                UnityEngine.Debug.LogError("putUsersUpdate response failed: uid request path param is required");
                return;
            }

            path = path.Replace("{uid}", pathParams.uid);
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The PUT is sent with AuthType.Any and no token argument.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(seamClient, path + qs, JsonHelpers.Serialize(profileModel).ToString(), "application/json", AuthType.Any, (SeamResponse seamResponse) => {
                var result = new PutUsersUpdateResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.ProfileModel = JsonHelpers.AutoDeserialize<ProfileModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    // The default branch does not log; callers see failures only through
                    // result.SeamResponse.
                    default:
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Update a user's profile.
         */
        public void putUsersUpdate(ProfileModel profileModel, PutUsersUpdatePathObject pathParams, Action<PutUsersUpdateResult> callback = null)
        {
            // This call resolves to the tokenless PUT overload with an empty dictionary.
            this.putUsersUpdate(profileModel, pathParams, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Update a user's profile.
         */
        public void putUsersUpdate(ProfileModel profileModel, PutUsersUpdatePathObject pathParams, string sessionToken, Action<PutUsersUpdateResult> callback = null)
        {
            // This call resolves to the token PUT overload with an empty dictionary.
            this.putUsersUpdate(profileModel, pathParams, sessionToken, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Bulk update user profiles
         */
        public void postUsersBulkUpdate(BulkUpdateModel bulkUpdateModel, Dictionary<string, string> queryParams, Action<PostUsersBulkUpdateResult> callback = null)
        {
            // The method posts a BulkUpdateModel and, on success, parses the response into the
            // same model type. It has no path placeholders and no required query keys.
            var path = "/users/update/bulk";
            
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The request is sent with AuthType.Any. This endpoint has no overload that takes a
            // session token.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(bulkUpdateModel).ToString(), "application/json", AuthType.Any, (SeamResponse seamResponse) => {
                var result = new PostUsersBulkUpdateResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.BulkUpdateModel = JsonHelpers.AutoDeserialize<BulkUpdateModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    default:
                        // The failure is logged, and then the callback runs with BulkUpdateModel
                        // unassigned.
                        UnityEngine.Debug.LogError("postUsersBulkUpdate response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Bulk update user profiles
         */
        public void postUsersBulkUpdate(BulkUpdateModel bulkUpdateModel, Action<PostUsersBulkUpdateResult> callback = null)
        {
            // This overload forwards an empty query dictionary.
            this.postUsersBulkUpdate(bulkUpdateModel, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Log out the current user.
         */
        public void postUsersLogout(string sessionToken, Dictionary<string, string> queryParams, Action<PostUsersLogoutResult> callback = null)
        {
            // Logout sends no body. SeamRequest.post receives null and an empty content type,
            // along with the token.
            var path = "/users/logout";
            
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The token is passed under AuthType.SessionToken, the same pattern used by the other
            // token overloads.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, null, "", sessionToken, AuthType.SessionToken, (SeamResponse seamResponse) => {
                var result = new PostUsersLogoutResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // The switch has no success case. Every response, whatever its code, reaches
                    // the callback with only SeamResponse set and nothing logged, so callers judge
                    // success from ResponseCode.
                    default:
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Log out the current user.
         */
        public void postUsersLogout(Dictionary<string, string> queryParams, Action<PostUsersLogoutResult> callback = null)
        {
            // This is the tokenless logout, with the same null body and empty content type.
            var path = "/users/logout";
            
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The request is sent with AuthType.Any.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, null, "", AuthType.Any, (SeamResponse seamResponse) => {
                var result = new PostUsersLogoutResult();
                result.SeamResponse = seamResponse;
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

        /**
         * Log out the current user.
         */
        public void postUsersLogout(Action<PostUsersLogoutResult> callback = null)
        {
            // The parameterless form passes an empty dictionary, which selects the tokenless
            // overload.
            this.postUsersLogout(new Dictionary<string, string>(), callback);
        }

        /**
         * Log out the current user.
         */
        public void postUsersLogout(string sessionToken, Action<PostUsersLogoutResult> callback = null)
        {
            // The token form forwards an empty dictionary to the token overload.
            this.postUsersLogout(sessionToken, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Force log out a user.
         */
        public void postUsersForceLogout(PostUsersForceLogoutPathObject pathParams, Dictionary<string, string> queryParams, Action<PostUsersForceLogoutResult> callback = null)
        {
            // This method targets an explicit uid in the path rather than a token; uid must not be
            // null.
            var path = "/users/logout/{uid}";
            
            if (pathParams.uid == null)
            {
                UnityEngine.Debug.LogError("postUsersForceLogout response failed: uid request path param is required");
                return;
            }

            // For uid "u5" the path becomes "/users/logout/u5". It shares its prefix with
            // "/users/logout", which postUsersLogout calls without a uid.
            path = path.Replace("{uid}", pathParams.uid);
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The request has an empty body and uses AuthType.Any, and there is no token overload
            // for this endpoint.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, null, "", AuthType.Any, (SeamResponse seamResponse) => {
                var result = new PostUsersForceLogoutResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Every code goes to the callback unparsed and unlogged.
                    default:
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Force log out a user.
         */
        public void postUsersForceLogout(PostUsersForceLogoutPathObject pathParams, Action<PostUsersForceLogoutResult> callback = null)
        {
            this.postUsersForceLogout(pathParams, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Validate a user's sessionToken.
         */
        public void postUsersValidate(ValidateModel validateModel, Dictionary<string, string> queryParams, Action<PostUsersValidateResult> callback = null)
        {
            // Validation posts a ValidateModel body and has no required query keys.
            var path = "/users/validate";
            
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The request is sent with AuthType.Any.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(validateModel).ToString(), "application/json", AuthType.Any, (SeamResponse seamResponse) => {
                var result = new PostUsersValidateResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // ValidatedModel is parsed only for this status; other codes are logged
                        // below and leave it unassigned.
                        result.ValidatedModel = JsonHelpers.AutoDeserialize<ValidatedModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    default:
                        UnityEngine.Debug.LogError("postUsersValidate response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Validate a user's sessionToken.
         */
        public void postUsersValidate(ValidateModel validateModel, Action<PostUsersValidateResult> callback = null)
        {
            this.postUsersValidate(validateModel, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Deletes a collection of *test* users by their ids.
         */
        public void postUsersDeleteTestUsers(DeleteTestUsersModel deleteTestUsersModel, Dictionary<string, string> queryParams, Action<PostUsersDeleteTestUsersResult> callback = null)
        {
            // Deletion here is driven by the list in the body, not by path values, so no null
            // checks come before the request.
            var path = "/users/deleteTestUsers";
            
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // This is a JSON POST with AuthType.Any.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(deleteTestUsersModel).ToString(), "application/json", AuthType.Any, (SeamResponse seamResponse) => {
                var result = new PostUsersDeleteTestUsersResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // No model is parsed for any status; the callback receives only SeamResponse.
                    default:
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Deletes a collection of *test* users by their ids.
         */
        public void postUsersDeleteTestUsers(DeleteTestUsersModel deleteTestUsersModel, Action<PostUsersDeleteTestUsersResult> callback = null)
        {
            this.postUsersDeleteTestUsers(deleteTestUsersModel, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Delete a client user
         */
        public void deleteUsersUser(DeleteUsersUserPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteUsersUserResult> callback = null)
        {
            // This deletes a single user, and the id placeholder is required.
            var path = "/users/delete/{id}";
            
            if (pathParams.id == null)
            {
                UnityEngine.Debug.LogError("deleteUsersUser response failed: id request path param is required");
                return;
            }

            // For id "u9" the path becomes "/users/delete/u9".
            path = path.Replace("{id}", pathParams.id);
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // SeamRequest.delete is called without any body or content type argument.
            SeamMonobehavior.RunCoroutine(SeamRequest.delete(seamClient, path + qs, AuthType.Any, (SeamResponse seamResponse) => {
                var result = new DeleteUsersUserResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Every status reaches the callback, and nothing is logged.
                    default:
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Delete a client user
         */
        public void deleteUsersUser(DeleteUsersUserPathObject pathParams, Action<DeleteUsersUserResult> callback = null)
        {
            this.deleteUsersUser(pathParams, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Deletes a collection of users by their ids.
         */
        public void postUsersDeleteUsers(IdsModel idsModel, Dictionary<string, string> queryParams, Action<PostUsersDeleteUsersResult> callback = null)
        {
            // The request body is an IdsModel, the same type that getUsersSearchIds returns in its
            // result.
            var path = "/users/deleteByIds";
            
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The IdsModel is serialized as JSON and sent with AuthType.Any.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(idsModel).ToString(), "application/json", AuthType.Any, (SeamResponse seamResponse) => {
                var result = new PostUsersDeleteUsersResult();
                result.SeamResponse = seamResponse;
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

        /**
         * Deletes a collection of users by their ids.
         */
        public void postUsersDeleteUsers(IdsModel idsModel, Action<PostUsersDeleteUsersResult> callback = null)
        {
            this.postUsersDeleteUsers(idsModel, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Identify a user based on the provided identity parameters.
         */
        public void postUsersIdentify(LoginModel loginModel, Dictionary<string, string> queryParams, Action<PostUsersIdentifyResult> callback = null)
        {
            // Identify sends a LoginModel as postUsersLogin does. It uses AuthType.Any instead of
            // AuthType.Client and parses a ValidatedModel instead of an AuthenticatedModel.
            var path = "/users/identify";
            
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(loginModel).ToString(), "application/json", AuthType.Any, (SeamResponse seamResponse) => {
                var result = new PostUsersIdentifyResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.ValidatedModel = JsonHelpers.AutoDeserialize<ValidatedModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    default:
                        // The log names postUsersIdentify, and the callback still runs with
                        // ValidatedModel unassigned.
                        UnityEngine.Debug.LogError("postUsersIdentify response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Identify a user based on the provided identity parameters.
         */
        public void postUsersIdentify(LoginModel loginModel, Action<PostUsersIdentifyResult> callback = null)
        {
            this.postUsersIdentify(loginModel, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Authenticate or create a user based on the provided user model parameters.
         */
        public void postUsersAuthenticate(UserModel userModel, Dictionary<string, string> queryParams, Action<PostUsersAuthenticateResult> callback = null)
        {
            // Authenticate posts a UserModel under AuthType.Client, the same auth type used by
            // create and login.
            var path = "/users/authenticate";
            
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(userModel).ToString(), "application/json", AuthType.Client, (SeamResponse seamResponse) => {
                var result = new PostUsersAuthenticateResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Two statuses count as success here: SeamHttpStatusCodes.Ok and 201 both
                    // parse AuthenticatedModel from the same Json, so the result differs between
                    // them only in SeamResponse.ResponseCode.
                    case SeamHttpStatusCodes.Ok:
                        result.AuthenticatedModel = JsonHelpers.AutoDeserialize<AuthenticatedModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    case 201:
                        result.AuthenticatedModel = JsonHelpers.AutoDeserialize<AuthenticatedModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    // Any other code is logged, and the callback runs with AuthenticatedModel
                    // unassigned.
                    default:
                        UnityEngine.Debug.LogError("postUsersAuthenticate response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Authenticate or create a user based on the provided user model parameters.
         */
        public void postUsersAuthenticate(UserModel userModel, Action<PostUsersAuthenticateResult> callback = null)
        {
            this.postUsersAuthenticate(userModel, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Links a user using the provided link model.
         */
        public void postUsersLink(LinkModel linkModel, PostUsersLinkPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<PostUsersLinkResult> callback = null)
        {
            // The uid sits in the middle of the path: uid "u7" gives "/users/u7/link".
            var path = "/users/{uid}/link";
            
            if (pathParams.uid == null)
            {
                UnityEngine.Debug.LogError("postUsersLink response failed: uid request path param is required");
                return;
            }

            path = path.Replace("{uid}", pathParams.uid);
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // This is a token POST with a LinkModel body under AuthType.SessionToken.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(linkModel).ToString(), "application/json", sessionToken, AuthType.SessionToken, (SeamResponse seamResponse) => {
                var result = new PostUsersLinkResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Both SeamHttpStatusCodes.Ok and 201 parse ProfileModel, as in
                    // postUsersAuthenticate.
                    case SeamHttpStatusCodes.Ok:
                        result.ProfileModel = JsonHelpers.AutoDeserialize<ProfileModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    case 201:
                        result.ProfileModel = JsonHelpers.AutoDeserialize<ProfileModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    default:
                        UnityEngine.Debug.LogError("postUsersLink response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Links a user using the provided link model.
         */
        public void postUsersLink(LinkModel linkModel, PostUsersLinkPathObject pathParams, Dictionary<string, string> queryParams, Action<PostUsersLinkResult> callback = null)
        {
            // This tokenless link has the same uid requirement and the same path.
            var path = "/users/{uid}/link";
            
            if (pathParams.uid == null)
            {
                UnityEngine.Debug.LogError("postUsersLink response failed: uid request path param is required");
                return;
            }

            path = path.Replace("{uid}", pathParams.uid);
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The request is sent with AuthType.Any and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(linkModel).ToString(), "application/json", AuthType.Any, (SeamResponse seamResponse) => {
                var result = new PostUsersLinkResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.ProfileModel = JsonHelpers.AutoDeserialize<ProfileModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    case 201:
                        result.ProfileModel = JsonHelpers.AutoDeserialize<ProfileModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    // Failures here are not logged, although the token variant logs them.
                    default:
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Links a user using the provided link model.
         */
        public void postUsersLink(LinkModel linkModel, PostUsersLinkPathObject pathParams, Action<PostUsersLinkResult> callback = null)
        {
            // Overload resolution on the Dictionary argument routes this call to the tokenless
            // form.
            this.postUsersLink(linkModel, pathParams, new Dictionary<string, string>(), callback);
        }

        /**
         * Links a user using the provided link model.
         */
        public void postUsersLink(LinkModel linkModel, PostUsersLinkPathObject pathParams, string sessionToken, Action<PostUsersLinkResult> callback = null)
        {
            // The token argument routes this call to the token form, with an empty dictionary.
            this.postUsersLink(linkModel, pathParams, sessionToken, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Converts an existing user or device to a user profile.
         */
        public void postUsersConvert(ConvertModel convertModel, PostUsersConvertPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<PostUsersConvertResult> callback = null)
        {
            // This method has the same layout as postUsersLink, with a ConvertModel body and the
            // path "/users/{uid}/convert".
            var path = "/users/{uid}/convert";
            
            if (pathParams.uid == null)
            {
                UnityEngine.Debug.LogError("postUsersConvert response failed: uid request path param is required");
                return;
            }

            // For uid "u7" the path becomes "/users/u7/convert".
            path = path.Replace("{uid}", pathParams.uid);
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // This is a token POST under AuthType.SessionToken.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(convertModel).ToString(), "application/json", sessionToken, AuthType.SessionToken, (SeamResponse seamResponse) => {
                var result = new PostUsersConvertResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Both SeamHttpStatusCodes.Ok and 201 fill ProfileModel.
                    case SeamHttpStatusCodes.Ok:
                        result.ProfileModel = JsonHelpers.AutoDeserialize<ProfileModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    case 201:
                        result.ProfileModel = JsonHelpers.AutoDeserialize<ProfileModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    default:
                        UnityEngine.Debug.LogError("postUsersConvert response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Converts an existing user or device to a user profile.
         */
        public void postUsersConvert(ConvertModel convertModel, PostUsersConvertPathObject pathParams, Dictionary<string, string> queryParams, Action<PostUsersConvertResult> callback = null)
        {
            // This is the tokenless convert, with the same uid check.
            var path = "/users/{uid}/convert";
            
            if (pathParams.uid == null)
            {
                UnityEngine.Debug.LogError("postUsersConvert response failed: uid request path param is required");
                return;
            }

            path = path.Replace("{uid}", pathParams.uid);
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The request is sent with AuthType.Any.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(convertModel).ToString(), "application/json", AuthType.Any, (SeamResponse seamResponse) => {
                var result = new PostUsersConvertResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.ProfileModel = JsonHelpers.AutoDeserialize<ProfileModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    case 201:
                        result.ProfileModel = JsonHelpers.AutoDeserialize<ProfileModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    // This branch is silent; only SeamResponse reaches the caller.
                    default:
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Converts an existing user or device to a user profile.
         */
        public void postUsersConvert(ConvertModel convertModel, PostUsersConvertPathObject pathParams, Action<PostUsersConvertResult> callback = null)
        {
            // This call resolves to the tokenless overload with no query string.
            this.postUsersConvert(convertModel, pathParams, new Dictionary<string, string>(), callback);
        }

        /**
         * Converts an existing user or device to a user profile.
         */
        public void postUsersConvert(ConvertModel convertModel, PostUsersConvertPathObject pathParams, string sessionToken, Action<PostUsersConvertResult> callback = null)
        {
            // This call resolves to the token overload with no query string.
            this.postUsersConvert(convertModel, pathParams, sessionToken, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Update an access control list adding to and/or removing the acls provided
         */
        public void postUserUpdateAcl(AclModel aclModel, Dictionary<string, string> queryParams, Action<PostUserUpdateAclResult> callback = null)
        {
            // The ACL update is sent with POST. putUserUpdateAcl below sends the same AclModel to
            // the same "/users/acl" path with PUT.
            var path = "/users/acl";
            
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The request is sent with AuthType.Any; this endpoint has no token overload.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(aclModel).ToString(), "application/json", AuthType.Any, (SeamResponse seamResponse) => {
                var result = new PostUserUpdateAclResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // No model is parsed; every code reaches the callback unlogged.
                    default:
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Update an access control list adding to and/or removing the acls provided
         */
        public void postUserUpdateAcl(AclModel aclModel, Action<PostUserUpdateAclResult> callback = null)
        {
            this.postUserUpdateAcl(aclModel, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Update an access control list by replacing the existing ACL with the ones
         * provided
         */
        public void putUserUpdateAcl(AclModel aclModel, Dictionary<string, string> queryParams, Action<PutUserUpdateAclResult> callback = null)
        {
            // This is the PUT counterpart. In this code the path and body type are the same as in
            // postUserUpdateAcl, and only the SeamRequest method differs.
            var path = "/users/acl";
            
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The request is a PUT with the JSON AclModel and AuthType.Any.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(seamClient, path + qs, JsonHelpers.Serialize(aclModel).ToString(), "application/json", AuthType.Any, (SeamResponse seamResponse) => {
                var result = new PutUserUpdateAclResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Every status reaches the callback with only SeamResponse set.
                    default:
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Update an access control list by replacing the existing ACL with the ones
         * provided
         */
        public void putUserUpdateAcl(AclModel aclModel, Action<PutUserUpdateAclResult> callback = null)
        {
            this.putUserUpdateAcl(aclModel, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Retrieve a user.
         */
        public void getUserRetrieve(GetUserRetrievePathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetUserRetrieveResult> callback = null)
        {
            // This retrieves a user by id; the id placeholder is required.
            var path = "/users/retrieve/{id}";
            
            if (pathParams.id == null)
            {
                UnityEngine.Debug.LogError("getUserRetrieve response failed: id request path param is required");
                return;
            }

            // For id "u9" the path becomes "/users/retrieve/u9".
            path = path.Replace("{id}", pathParams.id);
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // This is a token GET under AuthType.SessionToken.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + qs, sessionToken, AuthType.SessionToken, (SeamResponse seamResponse) => {
                var result = new GetUserRetrieveResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // ProfileModel is filled only for this status.
                        result.ProfileModel = JsonHelpers.AutoDeserialize<ProfileModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    default:
                        UnityEngine.Debug.LogError("getUserRetrieve response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Retrieve a user.
         */
        public void getUserRetrieve(GetUserRetrievePathObject pathParams, Dictionary<string, string> queryParams, Action<GetUserRetrieveResult> callback = null)
        {
            // This is the tokenless retrieve, with the same id check.
            var path = "/users/retrieve/{id}";
            
            if (pathParams.id == null)
            {
                UnityEngine.Debug.LogError("getUserRetrieve response failed: id request path param is required");
                return;
            }

            path = path.Replace("{id}", pathParams.id);
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The GET is sent with AuthType.Any.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, path + qs, AuthType.Any, (SeamResponse seamResponse) => {
                var result = new GetUserRetrieveResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.ProfileModel = JsonHelpers.AutoDeserialize<ProfileModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    // This branch is silent; callers check result.SeamResponse.
                    default:
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Retrieve a user.
         */
        public void getUserRetrieve(GetUserRetrievePathObject pathParams, Action<GetUserRetrieveResult> callback = null)
        {
            // This call resolves to the tokenless overload with an empty dictionary.
            this.getUserRetrieve(pathParams, new Dictionary<string, string>(), callback);
        }

        /**
         * Retrieve a user.
         */
        public void getUserRetrieve(GetUserRetrievePathObject pathParams, string sessionToken, Action<GetUserRetrieveResult> callback = null)
        {
            // This call resolves to the token overload with an empty dictionary.
            this.getUserRetrieve(pathParams, sessionToken, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Merge users as described by the merge model.
         */
        public void postUsersMerge(MergeUsersModel mergeUsersModel, Dictionary<string, string> queryParams, Action<PostUsersMergeResult> callback = null)
        {
            // The merge is described entirely by the body, so there are no path checks.
            var path = "/users/merge";
            
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // This is a JSON POST with AuthType.Any; no model is parsed from the reply.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(mergeUsersModel).ToString(), "application/json", AuthType.Any, (SeamResponse seamResponse) => {
                var result = new PostUsersMergeResult();
                result.SeamResponse = seamResponse;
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

        /**
         * Merge users as described by the merge model.
         */
        public void postUsersMerge(MergeUsersModel mergeUsersModel, Action<PostUsersMergeResult> callback = null)
        {
            this.postUsersMerge(mergeUsersModel, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Log in a test user for debugging.
         */
        public void debugLoginTestUser(LoginModel loginModel, Dictionary<string, string> queryParams, Action<DebugLoginTestUserResult> callback = null)
        {
            // This debug login uses its own path but otherwise follows the same request pattern as
            // postUsersLogin.
            var path = "/users/debug/loginTestUser";
            
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // As in login, it sends a LoginModel under AuthType.Client and parses an
            // AuthenticatedModel on SeamHttpStatusCodes.Ok.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(loginModel).ToString(), "application/json", AuthType.Client, (SeamResponse seamResponse) => {
                var result = new DebugLoginTestUserResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.AuthenticatedModel = JsonHelpers.AutoDeserialize<AuthenticatedModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    default:
                        UnityEngine.Debug.LogError("debugLoginTestUser response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Log in a test user for debugging.
         */
        public void debugLoginTestUser(LoginModel loginModel, Action<DebugLoginTestUserResult> callback = null)
        {
            this.debugLoginTestUser(loginModel, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Migrate user data/account from one user id to another.
         */
        public void migrateUser(MigrateUserPathObject pathParams, Dictionary<string, string> queryParams, Action<MigrateUserResult> callback = null)
        {
            // The path has two placeholders, and both must be non-null.
            var path = "/users/migrate/{fromid}/{toid}";
            
            // fromid is checked first, so when both values are null, only fromid is reported.
            if (pathParams.fromid == null)
            {
                UnityEngine.Debug.LogError("migrateUser response failed: fromid request path param is required");
                return;
            }

            // With fromid "a1" the path becomes "/users/migrate/a1/{toid}", and toid "b2" then
            // completes it as "/users/migrate/a1/b2".
            path = path.Replace("{fromid}", pathParams.fromid);
            if (pathParams.toid == null)
            {
                UnityEngine.Debug.LogError("migrateUser response failed: toid request path param is required");
                return;
            }

            path = path.Replace("{toid}", pathParams.toid);
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The POST has an empty body and uses AuthType.Client; all the inputs travel in the
            // path.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, null, "", AuthType.Client, (SeamResponse seamResponse) => {
                var result = new MigrateUserResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    // Every status reaches the callback unparsed and unlogged.
                    default:
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Migrate user data/account from one user id to another.
         */
        public void migrateUser(MigrateUserPathObject pathParams, Action<MigrateUserResult> callback = null)
        {
            this.migrateUser(pathParams, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Reset a user's password
         */
        public void resetUserPassword(CredentialModel credentialModel, Dictionary<string, string> queryParams, Action<ResetUserPasswordResult> callback = null)
        {
            // The password reset posts a CredentialModel under AuthType.Client.
            var path = "/users/pwreset";
            
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // No model is parsed from the reply; only SeamResponse is returned.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(credentialModel).ToString(), "application/json", AuthType.Client, (SeamResponse seamResponse) => {
                var result = new ResetUserPasswordResult();
                result.SeamResponse = seamResponse;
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

        /**
         * Reset a user's password
         */
        public void resetUserPassword(CredentialModel credentialModel, Action<ResetUserPasswordResult> callback = null)
        {
            this.resetUserPassword(credentialModel, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Enables or disables a user
         */
        public void postEnableDisableUser(UserModel userModel, PostEnableDisableUserPathObject pathParams, Dictionary<string, string> queryParams, Action<PostEnableDisableUserResult> callback = null)
        {
            // The path has two placeholders and the request also carries a UserModel body, so both
            // the path object and the model are needed.
            var path = "/users/on/{id}/{method}";
            
            if (pathParams.id == null)
            {
                UnityEngine.Debug.LogError("postEnableDisableUser response failed: id request path param is required");
                return;
            }

            path = path.Replace("{id}", pathParams.id);
            // method is checked only after id has been substituted.
            if (pathParams.method == null)
            {
                UnityEngine.Debug.LogError("postEnableDisableUser response failed: method request path param is required");
                return;
            }

            // With id "u3" and method "abc", the path becomes "/users/on/u3/abc".
            path = path.Replace("{method}", pathParams.method);
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // This is a JSON POST with AuthType.Any, and the switch has only a default branch.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(userModel).ToString(), "application/json", AuthType.Any, (SeamResponse seamResponse) => {
                var result = new PostEnableDisableUserResult();
                result.SeamResponse = seamResponse;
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

        /**
         * Enables or disables a user
         */
        public void postEnableDisableUser(UserModel userModel, PostEnableDisableUserPathObject pathParams, Action<PostEnableDisableUserResult> callback = null)
        {
            this.postEnableDisableUser(userModel, pathParams, new Dictionary<string, string>(), callback);
        }
        
        /**
         * Passes an email to the server for validation.
         * The validation result will be in the callback.
         */
        public void postValidateEmail(UsersV1ValidateEmailRequestModel usersV1ValidateEmailRequestModel, string sessionToken, Dictionary<string, string> queryParams, Action<PostValidateEmailResult> callback = null)
        {
            // This is the session-token email validation. It posts the request model and parses a
            // response model of a different type.
            var path = "/users/v1/email/validate";
            
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The token is passed under AuthType.SessionToken with a JSON body.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(usersV1ValidateEmailRequestModel).ToString(), "application/json", sessionToken, AuthType.SessionToken, (SeamResponse seamResponse) => {
                var result = new PostValidateEmailResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        // For this status, UsersV1ValidateEmailResponseModel carries the
                        // validation outcome, separate from the HTTP status in SeamResponse.
                        result.UsersV1ValidateEmailResponseModel = JsonHelpers.AutoDeserialize<UsersV1ValidateEmailResponseModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    default:
                        UnityEngine.Debug.LogError("postValidateEmail response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Passes an email to the server for validation.
         * The validation result will be in the callback.
         */
        public void postValidateEmail(UsersV1ValidateEmailRequestModel usersV1ValidateEmailRequestModel, Dictionary<string, string> queryParams, Action<PostValidateEmailResult> callback = null)
        {
            // This is the tokenless email validation, with no required keys.
            var path = "/users/v1/email/validate";
            
            var qs = "";
            var qsValues = new List<string>();
            foreach (var qsKey in queryParams)
            {
                qsValues.Add(string.Format("{0}={1}", Uri.EscapeDataString(qsKey.Key), Uri.EscapeDataString(qsKey.Value)));
            }

            if (qsValues.Count > 0)
            {
                qs = "?" + String.Join("&", qsValues.ToArray());
            }

            // The request is sent with AuthType.Any and no token.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, path + qs, JsonHelpers.Serialize(usersV1ValidateEmailRequestModel).ToString(), "application/json", AuthType.Any, (SeamResponse seamResponse) => {
                var result = new PostValidateEmailResult();
                result.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode)
                {
                    case SeamHttpStatusCodes.Ok:
                        result.UsersV1ValidateEmailResponseModel = JsonHelpers.AutoDeserialize<UsersV1ValidateEmailResponseModel>(seamResponse.Json);
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                    // The default branch does not log.
                    default:
                        if (callback != null) {
                            callback(result);
                        }
                        break;
                }

            }));
        }

        /**
         * Passes an email to the server for validation.
         * The validation result will be in the callback.
         */
        public void postValidateEmail(UsersV1ValidateEmailRequestModel usersV1ValidateEmailRequestModel, Action<PostValidateEmailResult> callback = null)
        {
            // This call resolves to the tokenless overload with an empty dictionary.
            this.postValidateEmail(usersV1ValidateEmailRequestModel, new Dictionary<string, string>(), callback);
        }

        /**
         * Passes an email to the server for validation.
         * The validation result will be in the callback.
         */
        public void postValidateEmail(UsersV1ValidateEmailRequestModel usersV1ValidateEmailRequestModel, string sessionToken, Action<PostValidateEmailResult> callback = null)
        {
            // This call resolves to the token overload with an empty dictionary.
            this.postValidateEmail(usersV1ValidateEmailRequestModel, sessionToken, new Dictionary<string, string>(), callback);
        }
    }
}
