/*
 * Client contract for jackpot lifecycle, lookup, claiming and feed-rate calls. Each method is void
 * and delivers its outcome through an optional Action callback typed by a per-call Result class. A
 * request carries data in up to three places: a Model body, a Path object for URL parameters, and
 * a string dictionary of query parameters. Most calls also have a second overload without the
 * query dictionary.
 */
using System;
using System.Collections.Generic;

namespace Seam.SDK.jackpots
{
	public interface SeamJackpots
	{
		void postJackpotCreate(Model.JackpotModel jackpotModel, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.PostJackpotCreateResult> callback = null);
		void postJackpotCreate(Model.JackpotModel jackpotModel, System.Action<Result.PostJackpotCreateResult> callback = null);

		void getJackpotRetrieve(Path.GetJackpotRetrievePathObject pathParams, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.GetJackpotRetrieveResult> callback = null);
		void getJackpotRetrieve(Path.GetJackpotRetrievePathObject pathParams, System.Action<Result.GetJackpotRetrieveResult> callback = null);

		/// <summary>
		/// Update and overwrite send the same JackpotModel body; they differ only in the call made
		/// and its result type.
		/// </summary>
		void postJackpotUpdate(Model.JackpotModel jackpotModel, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.PostJackpotUpdateResult> callback = null);
		void postJackpotUpdate(Model.JackpotModel jackpotModel, System.Action<Result.PostJackpotUpdateResult> callback = null);

		void putJackpotOverwite(Model.JackpotModel jackpotModel, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.PutJackpotOverwiteResult> callback = null);
		void putJackpotOverwite(Model.JackpotModel jackpotModel, System.Action<Result.PutJackpotOverwiteResult> callback = null);

		void deleteJackpotDelete(Path.DeleteJackpotDeletePathObject pathParams, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.DeleteJackpotDeleteResult> callback = null);
		void deleteJackpotDelete(Path.DeleteJackpotDeletePathObject pathParams, System.Action<Result.DeleteJackpotDeleteResult> callback = null);

		/// <summary>
		/// Search has no body, no path object and no second overload. Its query dictionary is its
		/// only input besides the callback.
		/// </summary>
		void getJackpotSearch(System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.GetJackpotSearchResult> callback = null);

		/// <summary>
		/// Config, status and claim are the only jackpot calls that take a session token. Create,
		/// retrieve, update, overwrite, delete, search and feed-rate take none.
		/// </summary>
		void getJackpotJackpotConfig(Path.GetJackpotJackpotConfigPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.GetJackpotJackpotConfigResult> callback = null);
		void getJackpotJackpotConfig(Path.GetJackpotJackpotConfigPathObject pathParams, string sessionToken, System.Action<Result.GetJackpotJackpotConfigResult> callback = null);

		void getJackpotStatus(Path.GetJackpotStatusPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.GetJackpotStatusResult> callback = null);
		void getJackpotStatus(Path.GetJackpotStatusPathObject pathParams, string sessionToken, System.Action<Result.GetJackpotStatusResult> callback = null);

		/// <summary>
		/// Claim is the only call here that takes a body, path parameters and a session token
		/// together.
		/// </summary>
		void postJackpotClaim(Model.JackpotSpinModel jackpotSpinModel, Path.PostJackpotClaimPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.PostJackpotClaimResult> callback = null);
		void postJackpotClaim(Model.JackpotSpinModel jackpotSpinModel, Path.PostJackpotClaimPathObject pathParams, string sessionToken, System.Action<Result.PostJackpotClaimResult> callback = null);

		void postJackpotFeedRate(Model.JackpotFeedRateModel jackpotFeedRateModel, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.PostJackpotFeedRateResult> callback = null);
		void postJackpotFeedRate(Model.JackpotFeedRateModel jackpotFeedRateModel, System.Action<Result.PostJackpotFeedRateResult> callback = null);
    }
}
