/*
 * Wraps the rewards endpoints of the Seam backend as callback-based calls on one shared
 * SeamClient. Each method that takes a queryParams dictionary follows the same steps. It checks
 * required path or query values and, if one is missing, logs an error and returns without sending
 * anything. It then fills the path placeholders, percent-escapes and joins the query pairs, and
 * hands a SeamRequest get, post, put or delete to SeamMonobehavior.RunCoroutine. The response
 * lambda wraps the raw SeamResponse in a per-endpoint result object, parses the body into a model
 * only on the expected status code, and invokes the callback on both success and failure, while
 * shorter overloads pass an empty dictionary to the full form.
 */
using System.Collections.Generic;
using Seam.SDK.rewards.Path;
using Seam.SDK.rewards.Model;
using Seam.SDK.rewards.Result;
using Seam.SDK.Core;
using Newtonsoft.Json;
using Seam.SDK.Utils.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Seam.SDK.rewards
{
    /// <summary>
    /// Implements SeamRewards and holds no state besides the SeamClient, so every call is
    /// independent and results come back only through callbacks.
    /// </summary>
    public class SeamRewardsClient : SeamRewards
    {
        /// <summary>
        /// The shared client is passed to every SeamRequest call; it is set once in the constructor
        /// and never replaced, so settings changed on it, such as OperateAsMaster, apply to all
        /// later requests from this instance.
        /// </summary>
        private SeamClient seamClient;

        /// <summary>
        /// The client reference is stored without a null check, and construction sends no request.
        /// </summary>
        public SeamRewardsClient(SeamClient seamClient)
        {
            this.seamClient = seamClient;
        }

        /// <summary>
        /// This property is write-only and forwards straight to the shared SeamClient, so the value
        /// lives on seamClient rather than on this wrapper.
        /// </summary>
        public bool OperateAsMaster
        {
            set => seamClient.OperateAsMaster = value;
        }

        /// <summary>
        /// Returns a fresh builder on each call; nothing is cached between builders.
        /// </summary>
        public static SeamRewardsClientBuilder Builder()
        {
            return new SeamRewardsClientBuilder();
        }

        ///
        /// Create Reward
        /// 
        public void createReward(RewardsV1RewardModel rewardsV1RewardModel, Dictionary<string, string> queryParams, Action<CreateRewardResult> callback = null)
        {
            // Fixed path with no placeholders; the query string built below is appended directly
            // after it.
            string pathParam = @"/rewards/v1/create";
            string queryParamStr = "";
            List<string> queryParamList = new List<string>();
            // queryParams must be non-null, since foreach over null throws NullReferenceException;
            // an empty dictionary yields no query string. Pairs appear in the dictionary's
            // enumeration order.
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                // Key and value are escaped separately with Uri.EscapeDataString, so {"tag": "a
                // b&c"} becomes "tag=a%20b%26c". A null value makes EscapeDataString throw
                // ArgumentNullException before any request is sent.
                queryParamList.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(queryParam.Key), System.Uri.EscapeDataString(queryParam.Value)));
            }

            // The "?" is added only when at least one pair exists, so an empty dictionary gives
            // "/rewards/v1/create" and {"x":"1","y":"2"} gives "/rewards/v1/create?x=1&y=2".
            if (queryParamList.Count > 0)
            {
                queryParamStr = "?" + String.Join("&", queryParamList.ToArray());
            }

            
            // The model is serialized to JSON and sent as the POST body with content type
            // application/json, and the literal 3 is passed through to SeamRequest as is. Because
            // this method returns void, the outcome reaches the caller only through the lambda
            // below.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, pathParam + queryParamStr, JsonHelpers.Serialize(rewardsV1RewardModel).ToString(), "application/json", 3, (seamResponse) => {
                // A new result is built per response and always carries the raw SeamResponse, so
                // callers can read the status code and JSON even when nothing was parsed.
                CreateRewardResult pathResult = new CreateRewardResult();
                pathResult.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode) {
                    // Success here is matched on the literal 201, whereas the other endpoints
                    // compare against SeamHttpStatusCodes.Ok; any other code falls to the default
                    // branch.
                    case 201:
                        // The body is parsed into RewardsV1RewardModel only on 201; in every other
                        // case the property keeps its default.
                        pathResult.RewardsV1RewardModel = JsonHelpers.AutoDeserialize<RewardsV1RewardModel>(seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                    // Failures are logged with code and body, but the callback still fires with
                    // the model unset, so callers must check the response code or the model before
                    // using it.
                    default:
                        UnityEngine.Debug.LogError("createReward response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                }
            }));
        }

        /// <summary>
        /// This convenience overload passes an empty dictionary, so no "?" is appended to the path.
        /// </summary>
        public void createReward(RewardsV1RewardModel rewardsV1RewardModel, Action<CreateRewardResult> callback = null)
        {
            createReward(rewardsV1RewardModel, new Dictionary<string, string> {}, callback);
        }
        ///
        /// Get reward based on name
        /// 
        public void getReward(GetRewardPathObject pathParams, Dictionary<string, string> queryParams, Action<GetRewardResult> callback = null)
        {
            // The {name} placeholder is filled from pathParams; pathParams itself must be
            // non-null, or the check below throws NullReferenceException.
            string pathParam = @"/rewards/v1/{name}/retrieve";
            // A null name logs an error and returns before any request, so the callback is never
            // invoked in that case. An empty string passes the check and yields
            // "/rewards/v1//retrieve".
            if(pathParams.name == null) {
                UnityEngine.Debug.LogError("getReward response failed: " + "name request path param is required");
                return;
            }
            // For example, name "gold" turns the path into "/rewards/v1/gold/retrieve".
            pathParam = pathParam.Replace("{name}", pathParams.name);

            string queryParamStr = "";
            List<string> queryParamList = new List<string>();
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                queryParamList.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(queryParam.Key), System.Uri.EscapeDataString(queryParam.Value)));
            }

            if (queryParamList.Count > 0)
            {
                queryParamStr = "?" + String.Join("&", queryParamList.ToArray());
            }

            
            // GET without a body; the query string, if any, is the only extra input sent.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, pathParam + queryParamStr, 3, (seamResponse) => {
                GetRewardResult pathResult = new GetRewardResult();
                pathResult.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode) {
                    // Success is matched on SeamHttpStatusCodes.Ok, and only then is the body
                    // parsed into RewardsV1RewardModel.
                    case SeamHttpStatusCodes.Ok:
                        pathResult.RewardsV1RewardModel = JsonHelpers.AutoDeserialize<RewardsV1RewardModel>(seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                    default:
                        UnityEngine.Debug.LogError("getReward response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                }
            }));
        }

        /// <summary>
        /// Overload with no query parameters; the null-name check still runs in the full form.
        /// </summary>
        public void getReward(GetRewardPathObject pathParams, Action<GetRewardResult> callback = null)
        {
            getReward(pathParams, new Dictionary<string, string> {}, callback);
        }
        ///
        /// Update reward based on name
        /// 
        public void updateReward(RewardsV1RewardModel rewardsV1RewardModel, UpdateRewardPathObject pathParams, Dictionary<string, string> queryParams, Action<UpdateRewardResult> callback = null)
        {
            // Same placeholder scheme as getReward: the name in the path picks the reward, and the
            // JSON body carries the model.
            string pathParam = @"/rewards/v1/{name}/update";
            if(pathParams.name == null) {
                UnityEngine.Debug.LogError("updateReward response failed: " + "name request path param is required");
                return;
            }
            // Substitution happens only after the null check, so a missing name never produces a
            // request containing a literal "{name}".
            pathParam = pathParam.Replace("{name}", pathParams.name);

            string queryParamStr = "";
            List<string> queryParamList = new List<string>();
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                queryParamList.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(queryParam.Key), System.Uri.EscapeDataString(queryParam.Value)));
            }

            if (queryParamList.Count > 0)
            {
                queryParamStr = "?" + String.Join("&", queryParamList.ToArray());
            }

            
            // PUT with the serialized model as JSON body; on SeamHttpStatusCodes.Ok the response
            // body is parsed back into RewardsV1RewardModel.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(seamClient, pathParam + queryParamStr, JsonHelpers.Serialize(rewardsV1RewardModel).ToString(), "application/json", 3, (seamResponse) => {
                UpdateRewardResult pathResult = new UpdateRewardResult();
                pathResult.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode) {
                    case SeamHttpStatusCodes.Ok:
                        pathResult.RewardsV1RewardModel = JsonHelpers.AutoDeserialize<RewardsV1RewardModel>(seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                    default:
                        UnityEngine.Debug.LogError("updateReward response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                }
            }));
        }

        /// <summary>
        /// Delegates with an empty query dictionary.
        /// </summary>
        public void updateReward(RewardsV1RewardModel rewardsV1RewardModel, UpdateRewardPathObject pathParams, Action<UpdateRewardResult> callback = null)
        {
            updateReward(rewardsV1RewardModel, pathParams, new Dictionary<string, string> {}, callback);
        }
        ///
        /// Search reward
        /// 
        public void searchReward(Dictionary<string, string> queryParams, Action<SearchRewardResult> callback = null)
        {
            // Unlike most endpoints here, this one requires a query-string entry named "query"
            // rather than a path parameter.
            string pathParam = @"/rewards/v1/search";
            string queryParamStr = "";
            List<string> queryParamList = new List<string>();
            // ContainsKey uses the dictionary's own comparer, so with a default Dictionary the key
            // "Query" does not satisfy the check. A missing key logs and returns without calling
            // back, and the value itself is not checked, so a null value still reaches
            // EscapeDataString below.
            if(!queryParams.ContainsKey("query")) {
                UnityEngine.Debug.LogError("searchReward response failed: " + "query request querystring param is required");
                return;
            }
            
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                queryParamList.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(queryParam.Key), System.Uri.EscapeDataString(queryParam.Value)));
            }

            // Because "query" is guaranteed present here, the list is never empty and the "?" is
            // always added; for example, {"query":"gold"} gives "/rewards/v1/search?query=gold".
            if (queryParamList.Count > 0)
            {
                queryParamStr = "?" + String.Join("&", queryParamList.ToArray());
            }

            
            // There is no overload without queryParams for this method, because the required query
            // can only come through the dictionary.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, pathParam + queryParamStr, 3, (seamResponse) => {
                SearchRewardResult pathResult = new SearchRewardResult();
                pathResult.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode) {
                    case SeamHttpStatusCodes.Ok:
                        // Search results parse into RewardsV1RewardSearchModel, a different type
                        // from the single-reward endpoints.
                        pathResult.RewardsV1RewardSearchModel = JsonHelpers.AutoDeserialize<RewardsV1RewardSearchModel>(seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                    default:
                        UnityEngine.Debug.LogError("searchReward response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                }
            }));
        }
        ///
        /// Delete reward based on name
        /// 
        public void deleteReward(DeleteRewardPathObject pathParams, Dictionary<string, string> queryParams, Action<DeleteRewardResult> callback = null)
        {
            // Same null-name guard as getReward: a null name logs and returns, and the callback is
            // never invoked.
            string pathParam = @"/rewards/v1/{name}/delete";
            if(pathParams.name == null) {
                UnityEngine.Debug.LogError("deleteReward response failed: " + "name request path param is required");
                return;
            }
            pathParam = pathParam.Replace("{name}", pathParams.name);

            string queryParamStr = "";
            List<string> queryParamList = new List<string>();
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                queryParamList.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(queryParam.Key), System.Uri.EscapeDataString(queryParam.Value)));
            }

            if (queryParamList.Count > 0)
            {
                queryParamStr = "?" + String.Join("&", queryParamList.ToArray());
            }

            
            // DELETE sends no body, and the result type carries only the SeamResponse.
            SeamMonobehavior.RunCoroutine(SeamRequest.delete(seamClient, pathParam + queryParamStr, 3, (seamResponse) => {
                DeleteRewardResult pathResult = new DeleteRewardResult();
                pathResult.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode) {
                    // On 204 nothing is parsed; the callback just receives the raw response.
                    case 204:
                        if (callback != null) callback(pathResult);
                        break;
                    // Other codes also reach the callback, but this branch writes no log, so
                    // callers must read SeamResponse.ResponseCode to tell success from failure.
                    default:
                        if (callback != null) callback(pathResult);
                        break;
                }
            }));
        }

        /// <summary>
        /// Delegates with an empty query dictionary.
        /// </summary>
        public void deleteReward(DeleteRewardPathObject pathParams, Action<DeleteRewardResult> callback = null)
        {
            deleteReward(pathParams, new Dictionary<string, string> {}, callback);
        }
        ///
        /// Validate reward
        /// 
        public void validateReward(RewardsV1RewardModel rewardsV1RewardModel, Dictionary<string, string> queryParams, Action<ValidateRewardResult> callback = null)
        {
            // Posts a model to this path; on success the response body is parsed back into
            // RewardsV1RewardModel.
            string pathParam = @"/rewards/v1/validate";
            string queryParamStr = "";
            List<string> queryParamList = new List<string>();
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                queryParamList.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(queryParam.Key), System.Uri.EscapeDataString(queryParam.Value)));
            }

            if (queryParamList.Count > 0)
            {
                queryParamStr = "?" + String.Join("&", queryParamList.ToArray());
            }

            
            // Same POST shape as createReward, but success is matched on SeamHttpStatusCodes.Ok
            // rather than on 201.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, pathParam + queryParamStr, JsonHelpers.Serialize(rewardsV1RewardModel).ToString(), "application/json", 3, (seamResponse) => {
                ValidateRewardResult pathResult = new ValidateRewardResult();
                pathResult.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode) {
                    case SeamHttpStatusCodes.Ok:
                        pathResult.RewardsV1RewardModel = JsonHelpers.AutoDeserialize<RewardsV1RewardModel>(seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                    default:
                        UnityEngine.Debug.LogError("validateReward response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                }
            }));
        }

        public void validateReward(RewardsV1RewardModel rewardsV1RewardModel, Action<ValidateRewardResult> callback = null)
        {
            validateReward(rewardsV1RewardModel, new Dictionary<string, string> {}, callback);
        }
        ///
        /// Assign jackpot reward
        /// 
        public void assignJackpotReward(RewardsV1AssignJackPotRewardsModel rewardsV1AssignJackPotRewardsModel, Dictionary<string, string> queryParams, Action<AssignJackpotRewardResult> callback = null)
        {
            // The path ends with a slash, so query parameters follow it directly, for example
            // "/rewards/v1/jackPotReward/assign/?x=1".
            string pathParam = @"/rewards/v1/jackPotReward/assign/";
            string queryParamStr = "";
            List<string> queryParamList = new List<string>();
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                queryParamList.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(queryParam.Key), System.Uri.EscapeDataString(queryParam.Value)));
            }

            if (queryParamList.Count > 0)
            {
                queryParamStr = "?" + String.Join("&", queryParamList.ToArray());
            }

            
            // The request body is RewardsV1AssignJackPotRewardsModel, while a successful response
            // parses into a different type, RewardsV1AssignJackpotRewardClusterModel.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, pathParam + queryParamStr, JsonHelpers.Serialize(rewardsV1AssignJackPotRewardsModel).ToString(), "application/json", 3, (seamResponse) => {
                AssignJackpotRewardResult pathResult = new AssignJackpotRewardResult();
                pathResult.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode) {
                    case SeamHttpStatusCodes.Ok:
                        pathResult.RewardsV1AssignJackpotRewardClusterModel = JsonHelpers.AutoDeserialize<RewardsV1AssignJackpotRewardClusterModel>(seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                    default:
                        UnityEngine.Debug.LogError("assignJackpotReward response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                }
            }));
        }

        public void assignJackpotReward(RewardsV1AssignJackPotRewardsModel rewardsV1AssignJackPotRewardsModel, Action<AssignJackpotRewardResult> callback = null)
        {
            assignJackpotReward(rewardsV1AssignJackPotRewardsModel, new Dictionary<string, string> {}, callback);
        }
        ///
        /// Assign reward to a user
        /// 
        public void assignReward(RewardsV1AssignRewardsModel rewardsV1AssignRewardsModel, Dictionary<string, string> queryParams, Action<AssignRewardResult> callback = null)
        {
            // This path also ends with a slash and has no placeholders, so all assignment data
            // travels in the JSON body.
            string pathParam = @"/rewards/v1/assign/";
            string queryParamStr = "";
            List<string> queryParamList = new List<string>();
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                queryParamList.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(queryParam.Key), System.Uri.EscapeDataString(queryParam.Value)));
            }

            if (queryParamList.Count > 0)
            {
                queryParamStr = "?" + String.Join("&", queryParamList.ToArray());
            }

            
            // On success the body parses into RewardsV1AssignRewardsResponseModel, which differs
            // from the request model type.
            SeamMonobehavior.RunCoroutine(SeamRequest.post(seamClient, pathParam + queryParamStr, JsonHelpers.Serialize(rewardsV1AssignRewardsModel).ToString(), "application/json", 3, (seamResponse) => {
                AssignRewardResult pathResult = new AssignRewardResult();
                pathResult.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode) {
                    case SeamHttpStatusCodes.Ok:
                        pathResult.RewardsV1AssignRewardsResponseModel = JsonHelpers.AutoDeserialize<RewardsV1AssignRewardsResponseModel>(seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                    default:
                        UnityEngine.Debug.LogError("assignReward response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                }
            }));
        }

        public void assignReward(RewardsV1AssignRewardsModel rewardsV1AssignRewardsModel, Action<AssignRewardResult> callback = null)
        {
            assignReward(rewardsV1AssignRewardsModel, new Dictionary<string, string> {}, callback);
        }
        ///
        /// Deassign reward
        /// 
        public void deassignReward(DeassignRewardPathObject pathParams, Dictionary<string, string> queryParams, Action<DeassignRewardResult> callback = null)
        {
            // Two placeholders are filled one at a time, and each is checked for null just before
            // its own substitution.
            string pathParam = @"/rewards/v1/deassign/{userId}/{rewardId}";
            if(pathParams.userId == null) {
                UnityEngine.Debug.LogError("deassignReward response failed: " + "userId request path param is required");
                return;
            }
            pathParam = pathParam.Replace("{userId}", pathParams.userId);
            // If userId is present but rewardId is null, the method still returns before any
            // request, so a half-filled path such as "/rewards/v1/deassign/u1/{rewardId}" is never
            // sent.
            if(pathParams.rewardId == null) {
                UnityEngine.Debug.LogError("deassignReward response failed: " + "rewardId request path param is required");
                return;
            }
            // For example, userId "u1" and rewardId "r9" give "/rewards/v1/deassign/u1/r9".
            pathParam = pathParam.Replace("{rewardId}", pathParams.rewardId);

            string queryParamStr = "";
            List<string> queryParamList = new List<string>();
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                queryParamList.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(queryParam.Key), System.Uri.EscapeDataString(queryParam.Value)));
            }

            if (queryParamList.Count > 0)
            {
                queryParamStr = "?" + String.Join("&", queryParamList.ToArray());
            }

            
            // PUT with a null body and an empty content type; every input to this call is carried
            // in the path and query string.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(seamClient, pathParam + queryParamStr, null, "", 3, (seamResponse) => {
                DeassignRewardResult pathResult = new DeassignRewardResult();
                pathResult.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode) {
                    // Neither branch parses a model or writes a log; the callback receives only
                    // the SeamResponse.
                    case SeamHttpStatusCodes.Ok:
                        if (callback != null) callback(pathResult);
                        break;
                    default:
                        if (callback != null) callback(pathResult);
                        break;
                }
            }));
        }

        /// <summary>
        /// Delegates with an empty query dictionary.
        /// </summary>
        public void deassignReward(DeassignRewardPathObject pathParams, Action<DeassignRewardResult> callback = null)
        {
            deassignReward(pathParams, new Dictionary<string, string> {}, callback);
        }
        ///
        /// Claim rewards
        /// 
        public void claimRewards(RewardsV1ClaimRewardsModel rewardsV1ClaimRewardsModel, string sessionToken, Dictionary<string, string> queryParams, Action<ClaimRewardsResult> callback = null)
        {
            // This overload takes a session token, which goes to SeamRequest.put together with the
            // literal 2, where the token-less calls pass 3.
            string pathParam = @"/rewards/v1/claim";
            string queryParamStr = "";
            List<string> queryParamList = new List<string>();
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                queryParamList.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(queryParam.Key), System.Uri.EscapeDataString(queryParam.Value)));
            }

            if (queryParamList.Count > 0)
            {
                queryParamStr = "?" + String.Join("&", queryParamList.ToArray());
            }

            
            // The body is the serialized claim model; both branches below call back with only the
            // SeamResponse and no log.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(seamClient, pathParam + queryParamStr, JsonHelpers.Serialize(rewardsV1ClaimRewardsModel).ToString(), "application/json", sessionToken, 2, (seamResponse) => {
                ClaimRewardsResult pathResult = new ClaimRewardsResult();
                pathResult.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode) {
                    case SeamHttpStatusCodes.Ok:
                        if (callback != null) callback(pathResult);
                        break;
                    default:
                        if (callback != null) callback(pathResult);
                        break;
                }
            }));
        }

        /// <summary>
        /// This second claimRewards form takes no session token; it builds its own query string
        /// rather than delegating, and it sends 3 like the other token-less calls.
        /// </summary>
        public void claimRewards(RewardsV1ClaimRewardsModel rewardsV1ClaimRewardsModel, Dictionary<string, string> queryParams, Action<ClaimRewardsResult> callback = null)
        {
            string pathParam = @"/rewards/v1/claim";
            string queryParamStr = "";
            List<string> queryParamList = new List<string>();
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                queryParamList.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(queryParam.Key), System.Uri.EscapeDataString(queryParam.Value)));
            }

            if (queryParamList.Count > 0)
            {
                queryParamStr = "?" + String.Join("&", queryParamList.ToArray());
            }           

            // Same path and body as the token overload. There is no overload taking only the model
            // and a callback, so callers always pass a query dictionary, possibly empty.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(seamClient, pathParam + queryParamStr, JsonHelpers.Serialize(rewardsV1ClaimRewardsModel).ToString(), "application/json",3, (seamResponse) => {
                ClaimRewardsResult pathResult = new ClaimRewardsResult();
                pathResult.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode) {
                    case SeamHttpStatusCodes.Ok:
                        if (callback != null) callback(pathResult);
                        break;
                    default:
                        if (callback != null) callback(pathResult);
                        break;
                }
            }));
        }
        ///
        /// Update user reward
        /// 
        public void updateUserReward(RewardsV1UserRewardModel rewardsV1UserRewardModel, UpdateUserRewardPathObject pathParams, Dictionary<string, string> queryParams, Action<UpdateUserRewardResult> callback = null)
        {
            // The user is identified by the {userId} placeholder, and the reward data travels in
            // the JSON body.
            string pathParam = @"/rewards/v1/update/{userId}";
            if(pathParams.userId == null) {
                UnityEngine.Debug.LogError("updateUserReward response failed: " + "userId request path param is required");
                return;
            }
            pathParam = pathParam.Replace("{userId}", pathParams.userId);

            string queryParamStr = "";
            List<string> queryParamList = new List<string>();
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                queryParamList.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(queryParam.Key), System.Uri.EscapeDataString(queryParam.Value)));
            }

            if (queryParamList.Count > 0)
            {
                queryParamStr = "?" + String.Join("&", queryParamList.ToArray());
            }

            
            // PUT with the serialized RewardsV1UserRewardModel; on success the same type is parsed
            // back from the body.
            SeamMonobehavior.RunCoroutine(SeamRequest.put(seamClient, pathParam + queryParamStr, JsonHelpers.Serialize(rewardsV1UserRewardModel).ToString(), "application/json", 3, (seamResponse) => {
                UpdateUserRewardResult pathResult = new UpdateUserRewardResult();
                pathResult.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode) {
                    case SeamHttpStatusCodes.Ok:
                        pathResult.RewardsV1UserRewardModel = JsonHelpers.AutoDeserialize<RewardsV1UserRewardModel>(seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                    default:
                        UnityEngine.Debug.LogError("updateUserReward response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                }
            }));
        }

        /// <summary>
        /// Delegates with an empty query dictionary.
        /// </summary>
        public void updateUserReward(RewardsV1UserRewardModel rewardsV1UserRewardModel, UpdateUserRewardPathObject pathParams, Action<UpdateUserRewardResult> callback = null)
        {
            updateUserReward(rewardsV1UserRewardModel, pathParams, new Dictionary<string, string> {}, callback);
        }
        ///
        /// Get user assigned rewards
        /// 
        public void getUserRewards(GetUserRewardsPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, Action<GetUserRewardsResult> callback = null)
        {
            // All three placeholders come from pathParams and are checked and substituted in
            // order, so the first missing one stops the call with its own log message.
            string pathParam = @"/rewards/v1/user/{status}/{skip}/{limit}";
            if(pathParams.status == null) {
                UnityEngine.Debug.LogError("getUserRewards response failed: " + "status request path param is required");
                return;
            }
            pathParam = pathParam.Replace("{status}", pathParams.status);
            // skip and limit are strings, so numeric paging values must be formatted by the
            // caller; for example, skip "0" and limit "10" yield ".../0/10".
            if(pathParams.skip == null) {
                UnityEngine.Debug.LogError("getUserRewards response failed: " + "skip request path param is required");
                return;
            }
            pathParam = pathParam.Replace("{skip}", pathParams.skip);
            if(pathParams.limit == null) {
                UnityEngine.Debug.LogError("getUserRewards response failed: " + "limit request path param is required");
                return;
            }
            // After this third substitution, none of the three placeholders is left unfilled.
            pathParam = pathParam.Replace("{limit}", pathParams.limit);

            string queryParamStr = "";
            List<string> queryParamList = new List<string>();
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                queryParamList.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(queryParam.Key), System.Uri.EscapeDataString(queryParam.Value)));
            }

            if (queryParamList.Count > 0)
            {
                queryParamStr = "?" + String.Join("&", queryParamList.ToArray());
            }

            
            // This GET carries the caller's sessionToken and passes 2 rather than 3, like the
            // token form of claimRewards.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, pathParam + queryParamStr, sessionToken, 2, (seamResponse) => {
                GetUserRewardsResult pathResult = new GetUserRewardsResult();
                pathResult.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode) {
                    case SeamHttpStatusCodes.Ok:
                        // Success parses into RewardsV1UserRewardsModel; on other codes the model
                        // stays unset and an error is logged.
                        pathResult.RewardsV1UserRewardsModel = JsonHelpers.AutoDeserialize<RewardsV1UserRewardsModel>(seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                    default:
                        UnityEngine.Debug.LogError("getUserRewards response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                }
            }));
        }

        /// <summary>
        /// Delegates with an empty query dictionary; the session token is still required as a
        /// positional argument.
        /// </summary>
        public void getUserRewards(GetUserRewardsPathObject pathParams, string sessionToken, Action<GetUserRewardsResult> callback = null)
        {
            getUserRewards(pathParams, sessionToken, new Dictionary<string, string> {}, callback);
        }
        ///
        /// Search user rewards
        /// 
        public void searchUserRewards(Dictionary<string, string> queryParams, Action<SearchUserRewardsResult> callback = null)
        {
            // Applies the same required-"query" rule as searchReward, on a different path.
            string pathParam = @"/rewards/v1/user/search";
            string queryParamStr = "";
            List<string> queryParamList = new List<string>();
            // A missing "query" key logs and returns, and the callback is not invoked.
            if(!queryParams.ContainsKey("query")) {
                UnityEngine.Debug.LogError("searchUserRewards response failed: " + "query request querystring param is required");
                return;
            }
            foreach (KeyValuePair<string, string> queryParam in queryParams)
            {
                queryParamList.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(queryParam.Key), System.Uri.EscapeDataString(queryParam.Value)));
            }

            // This is reached only with "query" present, so the "?" is always added.
            if (queryParamList.Count > 0)
            {
                queryParamStr = "?" + String.Join("&", queryParamList.ToArray());
            }

            
            // No session token is passed, and on success the results parse into
            // RewardsV1UserRewardsSearchModel.
            SeamMonobehavior.RunCoroutine(SeamRequest.get(seamClient, pathParam + queryParamStr, 3, (seamResponse) => {
                SearchUserRewardsResult pathResult = new SearchUserRewardsResult();
                pathResult.SeamResponse = seamResponse;
                switch (seamResponse.ResponseCode) {
                    case SeamHttpStatusCodes.Ok:
                        pathResult.RewardsV1UserRewardsSearchModel = JsonHelpers.AutoDeserialize<RewardsV1UserRewardsSearchModel>(seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                    default:
                        UnityEngine.Debug.LogError("searchUserRewards response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
                        if (callback != null) callback(pathResult);
                        break;
                }
            }));
        }
    }
}
