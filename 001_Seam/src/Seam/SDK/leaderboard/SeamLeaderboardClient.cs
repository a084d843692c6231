using System.Linq;
using System.Collections.Generic;

using UnityEngine.Networking;
using UnityEngine;

using Seam.SDK.Core;
using Seam.SDK.Utils.Json;

using Seam.SDK.leaderboard.Result;
using Seam.SDK.leaderboard.Path;
using Seam.SDK.leaderboard.Model;

namespace Seam.SDK.leaderboard
{
	/// <summary>
	/// Every call returns at once and runs the request as a coroutine; results only ever arrive
	/// through the callback.
	/// </summary>
	public class SeamLeaderboardClient : SeamLeaderboard
	{
		private SeamClient seamClient;

		public SeamLeaderboardClient(SeamClient seamClient)
		{
			this.seamClient = seamClient;
		}

		/// <summary>
		/// Write-only, and it changes the shared SeamClient, so it affects every later call on it.
		/// </summary>
		public bool OperateAsMaster
		{
			set => seamClient.OperateAsMaster = value;
		}
		// Static Builder Method
		public static SeamLeaderboardClientBuilder Builder()
		{
			return new SeamLeaderboardClientBuilder();
		}

		/// <summary>
		/// Create a leaderboard configuration
		/// 
		/// REQUIRES MASTER
		///
		/// </summary>
		/// <param name="leaderBoardV1ConfModel">'leaderBoardV1ConfModel' was not provided on the 'createLeaderboardConf' call</param>
		/// <param name="queryParams">'queryParams' was not provided on the 'createLeaderboardConf' call</param>
		/// <param name="callback">Callback function invoked on call completion</param>
		/// <returns></returns>
		public void createLeaderboardConf(LeaderBoardV1ConfModel leaderBoardV1ConfModel, Dictionary<string, string> queryParams, System.Action<CreateLeaderboardConfResult> callback = null)
		{

			string apiPath = "/leaderboard/v1/leaderboard/";
			string qs = "";
			List<string> l = new List<string>();

			// A null queryParams throws here; the shorter overloads always pass an empty
			// dictionary instead.
			foreach (KeyValuePair<string, string> pair in queryParams)
				l.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(pair.Key), System.Uri.EscapeDataString(pair.Value)));

			// With no pairs the query string stays empty, so no lone "?" is appended.
			if (l.Count > 0)
				qs = "?" + string.Join("&", l.ToArray());

			// The trailing 3 and 2 passed to SeamRequest differ between config calls and the
			// session-token calls.
			SeamMonobehavior.RunCoroutine(
					SeamRequest.post(seamClient, apiPath + qs, JsonHelpers.Serialize(leaderBoardV1ConfModel).ToString(), "application/json", 3,

							seamResponse => {
								CreateLeaderboardConfResult callbackResult = new CreateLeaderboardConfResult();
								callbackResult.SeamResponse = seamResponse;

								switch (seamResponse.ResponseCode)
								{

									// Only 201 counts as success here; any other code leaves
									// LeaderBoardV1ConfModel null.
									case 201:
										callbackResult.LeaderBoardV1ConfModel = JsonHelpers.AutoDeserialize<LeaderBoardV1ConfModel>(seamResponse.Json);
										if (callback != null)
										{
											callback(callbackResult);
										}
										break;

									// On failure the callback still fires, so check
									// SeamResponse.ResponseCode before reading the model.
									default:
										Debug.LogError("createLeaderboardConf response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
										if (callback != null)
											callback(callbackResult);

										break;
								}
							}
					)
			);
		}

		/// <summary>
		/// Create a leaderboard configuration
		/// 
		/// REQUIRES MASTER
		///
		/// </summary>
		/// <param name="leaderBoardV1ConfModel">'leaderBoardV1ConfModel' was not provided on the 'createLeaderboardConf' call</param>
		/// <param name="callback">Callback function invoked on call completion</param>
		/// <returns></returns>
		public void createLeaderboardConf(LeaderBoardV1ConfModel leaderBoardV1ConfModel, System.Action<CreateLeaderboardConfResult> callback = null)
		{
			createLeaderboardConf(leaderBoardV1ConfModel, new Dictionary<string, string>(), callback);
		}

		/// <summary>
		/// Returns a leaderboard definition
		///
		/// </summary>
		/// <param name="pathParams">'pathParams' was not provided on the 'getLeaderboardConf' call</param>
		/// <param name="queryParams">'queryParams' was not provided on the 'getLeaderboardConf' call</param>
		/// <param name="callback">Callback function invoked on call completion</param>
		/// <returns></returns>
		public void getLeaderboardConf(GetLeaderboardConfPathObject pathParams, Dictionary<string, string> queryParams, System.Action<GetLeaderboardConfResult> callback = null)
		{

			string apiPath = "/leaderboard/v1/leaderboard/read/{id}";

			// A null id logs and returns without calling back, so a waiting caller is never
			// notified. Empty strings pass this check.
			if (pathParams.id == null)
			{
				Debug.LogError("getLeaderboardConf response failed: id request path param is required");
				return;
			}

			// The id is substituted without escaping, unlike query values, so a slash in it adds
			// path segments.
			apiPath = apiPath.Replace("{id}", pathParams.id);

			string qs = "";
			List<string> l = new List<string>();

			foreach (KeyValuePair<string, string> pair in queryParams)
				l.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(pair.Key), System.Uri.EscapeDataString(pair.Value)));

			if (l.Count > 0)
				qs = "?" + string.Join("&", l.ToArray());

			SeamMonobehavior.RunCoroutine(
					SeamRequest.get(seamClient, apiPath + qs, 3,

							seamResponse => {
								GetLeaderboardConfResult callbackResult = new GetLeaderboardConfResult();
								callbackResult.SeamResponse = seamResponse;

								switch (seamResponse.ResponseCode)
								{

									case SeamHttpStatusCodes.Ok:
										callbackResult.LeaderBoardV1ConfModel = JsonHelpers.AutoDeserialize<LeaderBoardV1ConfModel>(seamResponse.Json);
										if (callback != null)
										{
											callback(callbackResult);
										}
										break;

									default:
										Debug.LogError("getLeaderboardConf response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
										if (callback != null)
											callback(callbackResult);

										break;
								}
							}
					)
			);
		}

		/// <summary>
		/// Returns a leaderboard definition
		///
		/// </summary>
		/// <param name="pathParams">'pathParams' was not provided on the 'getLeaderboardConf' call</param>
		/// <param name="callback">Callback function invoked on call completion</param>
		/// <returns></returns>
		public void getLeaderboardConf(GetLeaderboardConfPathObject pathParams, System.Action<GetLeaderboardConfResult> callback = null)
		{
			getLeaderboardConf(pathParams, new Dictionary<string, string>(), callback);
		}

		/// <summary>
		/// Update a leaderboard configuration
		/// 
		/// REQUIRES MASTER
		///
		/// </summary>
		/// <param name="leaderBoardV1ConfModel">'leaderBoardV1ConfModel' was not provided on the 'updateLeaderboardConf' call</param>
		/// <param name="pathParams">'pathParams' was not provided on the 'updateLeaderboardConf' call</param>
		/// <param name="queryParams">'queryParams' was not provided on the 'updateLeaderboardConf' call</param>
		/// <param name="callback">Callback function invoked on call completion</param>
		/// <returns></returns>
		public void updateLeaderboardConf(LeaderBoardV1ConfModel leaderBoardV1ConfModel, UpdateLeaderboardConfPathObject pathParams, Dictionary<string, string> queryParams, System.Action<UpdateLeaderboardConfResult> callback = null)
		{

			string apiPath = "/leaderboard/v1/leaderboard/update/{id}";

			if (pathParams.id == null)
			{
				Debug.LogError("updateLeaderboardConf response failed: id request path param is required");
				return;
			}

			apiPath = apiPath.Replace("{id}", pathParams.id);

			string qs = "";
			List<string> l = new List<string>();

			foreach (KeyValuePair<string, string> pair in queryParams)
				l.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(pair.Key), System.Uri.EscapeDataString(pair.Value)));

			if (l.Count > 0)
				qs = "?" + string.Join("&", l.ToArray());

			SeamMonobehavior.RunCoroutine(
					SeamRequest.put(seamClient, apiPath + qs, JsonHelpers.Serialize(leaderBoardV1ConfModel).ToString(), "application/json", 3,

							seamResponse => {
								UpdateLeaderboardConfResult callbackResult = new UpdateLeaderboardConfResult();
								callbackResult.SeamResponse = seamResponse;

								// There is only a default case, so every status code reaches the
								// callback with no model and nothing is logged.
								switch (seamResponse.ResponseCode)
								{

									default:
										if (callback != null)
											callback(callbackResult);

										break;
								}
							}
					)
			);
		}

		/// <summary>
		/// Update a leaderboard configuration
		/// 
		/// REQUIRES MASTER
		///
		/// </summary>
		/// <param name="leaderBoardV1ConfModel">'leaderBoardV1ConfModel' was not provided on the 'updateLeaderboardConf' call</param>
		/// <param name="pathParams">'pathParams' was not provided on the 'updateLeaderboardConf' call</param>
		/// <param name="callback">Callback function invoked on call completion</param>
		/// <returns></returns>
		public void updateLeaderboardConf(LeaderBoardV1ConfModel leaderBoardV1ConfModel, UpdateLeaderboardConfPathObject pathParams, System.Action<UpdateLeaderboardConfResult> callback = null)
		{
			updateLeaderboardConf(leaderBoardV1ConfModel, pathParams, new Dictionary<string, string>(), callback);
		}

		/// <summary>
		/// Delete a leaderboard configuration
		/// 
		/// REQUIRES MASTER
		///
		/// </summary>
		/// <param name="pathParams">'pathParams' was not provided on the 'deleteLeaderboardConf' call</param>
		/// <param name="queryParams">'queryParams' was not provided on the 'deleteLeaderboardConf' call</param>
		/// <param name="callback">Callback function invoked on call completion</param>
		/// <returns></returns>
		public void deleteLeaderboardConf(DeleteLeaderboardConfPathObject pathParams, Dictionary<string, string> queryParams, System.Action<DeleteLeaderboardConfResult> callback = null)
		{

			string apiPath = "/leaderboard/v1/leaderboard/delete/{id}";

			if (pathParams.id == null)
			{
				Debug.LogError("deleteLeaderboardConf response failed: id request path param is required");
				return;
			}

			apiPath = apiPath.Replace("{id}", pathParams.id);

			string qs = "";
			List<string> l = new List<string>();

			foreach (KeyValuePair<string, string> pair in queryParams)
				l.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(pair.Key), System.Uri.EscapeDataString(pair.Value)));

			if (l.Count > 0)
				qs = "?" + string.Join("&", l.ToArray());

			SeamMonobehavior.RunCoroutine(
					SeamRequest.delete(seamClient, apiPath + qs, 3,

							seamResponse => {
								DeleteLeaderboardConfResult callbackResult = new DeleteLeaderboardConfResult();
								callbackResult.SeamResponse = seamResponse;

								// There is only a default case, so every status code reaches the
								// callback with no model and nothing is logged.
								switch (seamResponse.ResponseCode)
								{

									default:
										if (callback != null)
											callback(callbackResult);

										break;
								}
							}
					)
			);
		}

		/// <summary>
		/// Delete a leaderboard configuration
		/// 
		/// REQUIRES MASTER
		///
		/// </summary>
		/// <param name="pathParams">'pathParams' was not provided on the 'deleteLeaderboardConf' call</param>
		/// <param name="callback">Callback function invoked on call completion</param>
		/// <returns></returns>
		public void deleteLeaderboardConf(DeleteLeaderboardConfPathObject pathParams, System.Action<DeleteLeaderboardConfResult> callback = null)
		{
			deleteLeaderboardConf(pathParams, new Dictionary<string, string>(), callback);
		}

		/// <summary>
		/// Search for leaderboard configurations using RSQL syntax, ordered by leaderboard ID.
		///
		/// Please prefer subsequent search calls over higher skip values.
		/// 
		/// </summary>
		/// <param name="queryParams">'queryParams' was not provided on the 'searchLeaderboardConf' call</param>
		/// <param name="callback">Callback function invoked on call completion</param>
		/// <returns></returns>
		public void searchLeaderboardConf(Dictionary<string, string> queryParams, System.Action<SearchLeaderboardConfResult> callback = null)
		{

			string apiPath = "/leaderboard/v1/leaderboard/search";

			string qs = "";
			List<string> l = new List<string>();


			// limit and skip must be present as keys; their values are not checked. Missing either
			// returns without calling back.
			if (!queryParams.ContainsKey("limit"))
			{
				Debug.LogError("searchLeaderboardConf response failed: limit request querystring param is required");
				return;
			}
			if (!queryParams.ContainsKey("skip"))
			{
				Debug.LogError("searchLeaderboardConf response failed: skip request querystring param is required");
				return;
			}

			foreach (KeyValuePair<string, string> pair in queryParams)
				l.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(pair.Key), System.Uri.EscapeDataString(pair.Value)));

			if (l.Count > 0)
				qs = "?" + string.Join("&", l.ToArray());

			SeamMonobehavior.RunCoroutine(
					SeamRequest.get(seamClient, apiPath + qs, 3,

							seamResponse => {
								SearchLeaderboardConfResult callbackResult = new SearchLeaderboardConfResult();
								callbackResult.SeamResponse = seamResponse;

								switch (seamResponse.ResponseCode)
								{

									case SeamHttpStatusCodes.Ok:
										callbackResult.LeaderBoardV1ConfSearchModel = JsonHelpers.AutoDeserialize<LeaderBoardV1ConfSearchModel>(seamResponse.Json);
										if (callback != null)
										{
											callback(callbackResult);
										}
										break;

									default:
										Debug.LogError("searchLeaderboardConf response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
										if (callback != null)
											callback(callbackResult);

										break;
								}
							}
					)
			);
		}

		/// <summary>
		/// Returns the user identified by id's globalRank, applying all`q` queries and `l` options
		///
		/// </summary>
		/// <param name="pathParams">'pathParams' was not provided on the 'getRanks' call</param>
		/// <param name="sessionToken">'sessionToken' was not provided on the 'getRanks' call</param>
		/// <param name="queryParams">'queryParams' was not provided on the 'getRanks' call</param>
		/// <param name="callback">Callback function invoked on call completion</param>
		/// <returns></returns>
		public void getRanks(GetRanksPathObject pathParams, string sessionToken, Dictionary<string, string> queryParams, System.Action<GetRanksResult> callback = null)
		{

			// The four segments are filled in order, each null-checked first; the first null one
			// stops the call without a callback.
			string apiPath = "/leaderboard/v1/ranks/{path}/{scope}/{item}/{when}";

			if (pathParams.path == null)
			{
				Debug.LogError("getRanks response failed: path request path param is required");
				return;
			}

			apiPath = apiPath.Replace("{path}", pathParams.path);

			if (pathParams.scope == null)
			{
				Debug.LogError("getRanks response failed: scope request path param is required");
				return;
			}

			apiPath = apiPath.Replace("{scope}", pathParams.scope);

			if (pathParams.item == null)
			{
				Debug.LogError("getRanks response failed: item request path param is required");
				return;
			}

			apiPath = apiPath.Replace("{item}", pathParams.item);

			if (pathParams.when == null)
			{
				Debug.LogError("getRanks response failed: when request path param is required");
				return;
			}

			apiPath = apiPath.Replace("{when}", pathParams.when);

			string qs = "";
			List<string> l = new List<string>();


			// projection, limit and skip are all required keys; missing any returns early, with no
			// callback.
			if (!queryParams.ContainsKey("projection"))
			{
				Debug.LogError("getRanks response failed: projection request querystring param is required");
				return;
			}
			if (!queryParams.ContainsKey("limit"))
			{
				Debug.LogError("getRanks response failed: limit request querystring param is required");
				return;
			}
			if (!queryParams.ContainsKey("skip"))
			{
				Debug.LogError("getRanks response failed: skip request querystring param is required");
				return;
			}

			foreach (KeyValuePair<string, string> pair in queryParams)
				l.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(pair.Key), System.Uri.EscapeDataString(pair.Value)));

			if (l.Count > 0)
				qs = "?" + string.Join("&", l.ToArray());

			// This overload passes the caller's sessionToken, unlike the config calls.
			SeamMonobehavior.RunCoroutine(
					SeamRequest.get(seamClient, apiPath + qs, sessionToken, 2,

							seamResponse => {
								GetRanksResult callbackResult = new GetRanksResult();
								callbackResult.SeamResponse = seamResponse;

								switch (seamResponse.ResponseCode)
								{

									case SeamHttpStatusCodes.Ok:
										callbackResult.LeaderBoardV1RanksModel = JsonHelpers.AutoDeserialize<LeaderBoardV1RanksModel>(seamResponse.Json);
										if (callback != null)
										{
											callback(callbackResult);
										}
										break;

									default:
										Debug.LogError("getRanks response failed: (" + seamResponse.ResponseCode + ")  " + seamResponse.Json);
										if (callback != null)
											callback(callbackResult);

										break;
								}
							}
					)
			);
		}

		/// <summary>
		/// Upload a user score to leaderboard system from AddUserScore.
		/// </summary>
		/// <param name="leaderBoardV1UserScoresModel">'leaderBoardV1UserScoresModel' was not provided on the 'addUserScore' call</param>
		/// <param name="sessionToken">'sessionToken' was not provided on the 'addUserScore' call</param>
		/// <param name="queryParams">'queryParams' was not provided on the 'addUserScore' call</param>
		/// <param name="callback">Callback function invoked on call completion</param>
		/// <returns></returns>
		public void addUserScore(LeaderBoardV1UserScoresModel leaderBoardV1UserScoresModel, string sessionToken, Dictionary<string, string> queryParams, System.Action<AddUserScoreResult> callback = null)
		{

			string apiPath = "/leaderboard/v1/ranks/user";

			string qs = "";
			List<string> l = new List<string>();

			foreach (KeyValuePair<string, string> pair in queryParams)
				l.Add(string.Format("{0}={1}", System.Uri.EscapeDataString(pair.Key), System.Uri.EscapeDataString(pair.Value)));

			if (l.Count > 0)
				qs = "?" + string.Join("&", l.ToArray());

			SeamMonobehavior.RunCoroutine(
					SeamRequest.post(seamClient, apiPath + qs, JsonHelpers.Serialize(leaderBoardV1UserScoresModel).ToString(), "application/json", sessionToken, 2,

							seamResponse => {
								AddUserScoreResult callbackResult = new AddUserScoreResult();
								callbackResult.SeamResponse = seamResponse;

								// There is only a default case, so success and failure alike reach
								// the callback, with no log.
								switch (seamResponse.ResponseCode)
								{

									default:
										if (callback != null)
											callback(callbackResult);

										break;
								}
							}
					)
			);
		}

		/// <summary>
		/// Upload a user score to leaderboard system from AddUserScore.
		/// </summary>
		/// <param name="leaderBoardV1UserScoresModel">'leaderBoardV1UserScoresModel' was not provided on the 'addUserScore' call</param>
		/// <param name="sessionToken">'sessionToken' was not provided on the 'addUserScore' call</param>
		/// <param name="callback">Callback function invoked on call completion</param>
		/// <returns></returns>
		public void addUserScore(LeaderBoardV1UserScoresModel leaderBoardV1UserScoresModel, string sessionToken, System.Action<AddUserScoreResult> callback = null)
		{
			addUserScore(leaderBoardV1UserScoresModel, sessionToken, new Dictionary<string, string>(), callback);
		}

	}
}
