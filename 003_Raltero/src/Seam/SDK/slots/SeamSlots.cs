/*
 * Client contract for slot play, from setup and spinning through claiming and listing games. Each
 * call reports through an optional typed callback and has an overload that omits the query
 * dictionary. init and games take no session token, while every other call does.
 */
using System;
using System.Collections.Generic;

namespace Seam.SDK.slots
{
	public interface SeamSlots
	{
		/// <summary>
		/// init takes path parameters only. initGame adds a request body and the session token.
		/// </summary>
		void init(Path.InitPathObject pathParams, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.InitResult> callback = null);
		void init(Path.InitPathObject pathParams, System.Action<Result.InitResult> callback = null);

		void initGame(Model.SlotsV1InitModel slotsV1InitModel, Path.InitGamePathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.InitGameResult> callback = null);
		void initGame(Model.SlotsV1InitModel slotsV1InitModel, Path.InitGamePathObject pathParams, string sessionToken, System.Action<Result.InitGameResult> callback = null);

		void spin(Model.SlotsV1SpinRequestModel slotsV1SpinRequestModel, Path.SpinPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.SpinResult> callback = null);
		void spin(Model.SlotsV1SpinRequestModel slotsV1SpinRequestModel, Path.SpinPathObject pathParams, string sessionToken, System.Action<Result.SpinResult> callback = null);

		void claim(Model.SlotsV1ClaimRequestModel slotsV1ClaimRequestModel, Path.ClaimPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.ClaimResult> callback = null);
		void claim(Model.SlotsV1ClaimRequestModel slotsV1ClaimRequestModel, Path.ClaimPathObject pathParams, string sessionToken, System.Action<Result.ClaimResult> callback = null);

		/// <summary>
		/// freeSpin reuses the same SlotsV1SpinRequestModel as spin, so one request body type
		/// serves both. Only the path object and the result type differ.
		/// </summary>
		void freeSpin(Model.SlotsV1SpinRequestModel slotsV1SpinRequestModel, Path.FreeSpinPathObject pathParams, string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.FreeSpinResult> callback = null);
		void freeSpin(Model.SlotsV1SpinRequestModel slotsV1SpinRequestModel, Path.FreeSpinPathObject pathParams, string sessionToken, System.Action<Result.FreeSpinResult> callback = null);

		/// <summary>
		/// games takes neither a body nor path parameters. Its shorter overload takes only the
		/// callback, which may itself be left out.
		/// </summary>
		void games(System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.GamesResult> callback = null);
		void games(System.Action<Result.GamesResult> callback = null);
    }
}
