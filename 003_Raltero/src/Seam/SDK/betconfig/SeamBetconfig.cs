/*
 * Client contract for a user's bet history, with get, create and fetch calls that report their
 * result through a callback instead of a return value. Every call comes in two overloads, one with
 * an extra string-to-string query dictionary and one without. All of them take a session token.
 */
using System;
using System.Collections.Generic;

namespace Seam.SDK.betconfig
{
	public interface SeamBetconfig
	{
		/// <summary>
		/// The callback defaults to null, so a caller may send the request without receiving its
		/// result.
		/// </summary>
		void getUserBetHistory(Path.GetUserBetHistoryPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.GetUserBetHistoryResult> callback = null);
		void getUserBetHistory(Path.GetUserBetHistoryPathObject pathParams, string sessionToken, System.Action<Result.GetUserBetHistoryResult> callback = null);

		void createUserBetHistory(Model.BetConfigRequestModel betConfigRequestModel, string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.CreateUserBetHistoryResult> callback = null);
		void createUserBetHistory(Model.BetConfigRequestModel betConfigRequestModel, string sessionToken, System.Action<Result.CreateUserBetHistoryResult> callback = null);

		void fetchUserBetHistory(Model.BetRequestModel betRequestModel, string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.FetchUserBetHistoryResult> callback = null);
		void fetchUserBetHistory(Model.BetRequestModel betRequestModel, string sessionToken, System.Action<Result.FetchUserBetHistoryResult> callback = null);
    }
}
