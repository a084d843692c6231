/*
 * Declares the contract for configuration, score and rank operations, in the same shape as the
 * user operations. The methods return void and hand their outcome to an optional, null-defaulting
 * callback typed to a per-operation result class. Arguments follow the order model, path object,
 * session token, query dictionary, callback, each present only where the operation uses it. The
 * overload sets here are less uniform: some operations have a single form with a required query
 * dictionary, and some always require a token.
 */
namespace Seam.SDK.winnerrush
{
	public interface SeamWinnerrush
	{
		/// <summary>
		/// WinnerRushV1ConfModel is shared with updateWinnerRushConf, which also needs a path
		/// object.
		/// </summary>
		void createWinnerRushConf(global::Seam.SDK.winnerrush.Model.WinnerRushV1ConfModel winnerRushV1ConfModel,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.winnerrush.Result.CreateWinnerRushConfResult> callback = null) ;
		void createWinnerRushConf(global::Seam.SDK.winnerrush.Model.WinnerRushV1ConfModel winnerRushV1ConfModel,System.Action<global::Seam.SDK.winnerrush.Result.CreateWinnerRushConfResult> callback = null) ;
		void getWinnerRushConf(global::Seam.SDK.winnerrush.Path.GetWinnerRushConfPathObject pathParams,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.winnerrush.Result.GetWinnerRushConfResult> callback = null) ;
		void getWinnerRushConf(global::Seam.SDK.winnerrush.Path.GetWinnerRushConfPathObject pathParams,System.Action<global::Seam.SDK.winnerrush.Result.GetWinnerRushConfResult> callback = null) ;
		/// <summary>
		/// Both overloads require the session token, and there is no path object, unlike
		/// getWinnerRushConf.
		/// </summary>
		void getWinnerRushClientConf(string sessionToken,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.winnerrush.Result.GetWinnerRushClientConfResult> callback = null) ;
		void getWinnerRushClientConf(string sessionToken,System.Action<global::Seam.SDK.winnerrush.Result.GetWinnerRushClientConfResult> callback = null) ;
		void updateWinnerRushConf(global::Seam.SDK.winnerrush.Model.WinnerRushV1ConfModel winnerRushV1ConfModel,global::Seam.SDK.winnerrush.Path.UpdateWinnerRushConfPathObject pathParams,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.winnerrush.Result.UpdateWinnerRushConfResult> callback = null) ;
		void updateWinnerRushConf(global::Seam.SDK.winnerrush.Model.WinnerRushV1ConfModel winnerRushV1ConfModel,global::Seam.SDK.winnerrush.Path.UpdateWinnerRushConfPathObject pathParams,System.Action<global::Seam.SDK.winnerrush.Result.UpdateWinnerRushConfResult> callback = null) ;
		void deleteWinnerRushConf(global::Seam.SDK.winnerrush.Path.DeleteWinnerRushConfPathObject pathParams,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.winnerrush.Result.DeleteWinnerRushConfResult> callback = null) ;
		void deleteWinnerRushConf(global::Seam.SDK.winnerrush.Path.DeleteWinnerRushConfPathObject pathParams,System.Action<global::Seam.SDK.winnerrush.Result.DeleteWinnerRushConfResult> callback = null) ;
		/// <summary>
		/// This has a single form whose query dictionary is required. A caller with nothing to
		/// filter still has to pass one, such as an empty dictionary.
		/// </summary>
		void searchWinnerRushConf(System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.winnerrush.Result.SearchWinnerRushConfResult> callback = null) ;
		/// <summary>
		/// The four overloads combine token and query map. addUserScore(m, null) does not compile
		/// because null fits the string, Dictionary and callback slots alike.
		/// </summary>
		void addUserScore(global::Seam.SDK.winnerrush.Model.WinnerRushV1UserScoreModel winnerRushV1UserScoreModel,string sessionToken,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.winnerrush.Result.AddUserScoreResult> callback = null) ;
		void addUserScore(global::Seam.SDK.winnerrush.Model.WinnerRushV1UserScoreModel winnerRushV1UserScoreModel,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.winnerrush.Result.AddUserScoreResult> callback = null) ;
		void addUserScore(global::Seam.SDK.winnerrush.Model.WinnerRushV1UserScoreModel winnerRushV1UserScoreModel,System.Action<global::Seam.SDK.winnerrush.Result.AddUserScoreResult> callback = null) ;
		void addUserScore(global::Seam.SDK.winnerrush.Model.WinnerRushV1UserScoreModel winnerRushV1UserScoreModel,string sessionToken,System.Action<global::Seam.SDK.winnerrush.Result.AddUserScoreResult> callback = null) ;
		/// <summary>
		/// This takes the same score model as addUserScore but has no token overloads.
		/// </summary>
		void startSimulation(global::Seam.SDK.winnerrush.Model.WinnerRushV1UserScoreModel winnerRushV1UserScoreModel,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.winnerrush.Result.StartSimulationResult> callback = null) ;
		void startSimulation(global::Seam.SDK.winnerrush.Model.WinnerRushV1UserScoreModel winnerRushV1UserScoreModel,System.Action<global::Seam.SDK.winnerrush.Result.StartSimulationResult> callback = null) ;
		/// <summary>
		/// This has a single form with no model, and the query dictionary must be supplied.
		/// </summary>
		void testExecutionHandler(System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.winnerrush.Result.TestExecutionHandlerResult> callback = null) ;
		/// <summary>
		/// The token is required in both overloads, so there is no way to call this without a
		/// session token string.
		/// </summary>
		void getRanks(string sessionToken,System.Collections.Generic.Dictionary<string, string> queryParams,System.Action<global::Seam.SDK.winnerrush.Result.GetRanksResult> callback = null) ;
		void getRanks(string sessionToken,System.Action<global::Seam.SDK.winnerrush.Result.GetRanksResult> callback = null) ;
	}
}
