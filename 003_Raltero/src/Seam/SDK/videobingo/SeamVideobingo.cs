/*
 * Client contract for video bingo setup, play, power-ups, verification, collectibles, minigames
 * and state removal. Every call takes a session token and reports through an optional typed
 * callback, and each has an overload without the query dictionary. No call takes a path object, so
 * the token, an optional body and the query are the only request inputs.
 */
using System;
using System.Collections.Generic;

namespace Seam.SDK.videobingo
{
	public interface SeamVideobingo
	{
		/// <summary>
		/// The engine config, initial state, minigame fetch and game-state delete calls send no
		/// body. For them the session token is the only required input.
		/// </summary>
		void getEngineConfig(string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.GetEngineConfigResult> callback = null);
		void getEngineConfig(string sessionToken, System.Action<Result.GetEngineConfigResult> callback = null);

		void getInitialState(string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.GetInitialStateResult> callback = null);
		void getInitialState(string sessionToken, System.Action<Result.GetInitialStateResult> callback = null);

		void postPlayBingoHandler(Model.PlayBingoRequestModel playBingoRequestModel, string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.PostPlayBingoHandlerResult> callback = null);
		void postPlayBingoHandler(Model.PlayBingoRequestModel playBingoRequestModel, string sessionToken, System.Action<Result.PostPlayBingoHandlerResult> callback = null);

		void putPowerUpHandler(Model.PowerUpRequestModel powerUpRequestModel, string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.PutPowerUpHandlerResult> callback = null);
		void putPowerUpHandler(Model.PowerUpRequestModel powerUpRequestModel, string sessionToken, System.Action<Result.PutPowerUpHandlerResult> callback = null);

		void putVerifyBingoHandler(Model.VerifyBingoRequestModel verifyBingoRequestModel, string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.PutVerifyBingoHandlerResult> callback = null);
		void putVerifyBingoHandler(Model.VerifyBingoRequestModel verifyBingoRequestModel, string sessionToken, System.Action<Result.PutVerifyBingoHandlerResult> callback = null);

		void updateCollectableHandler(Model.CollectibleRequestModel collectibleRequestModel, string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.UpdateCollectableHandlerResult> callback = null);
		void updateCollectableHandler(Model.CollectibleRequestModel collectibleRequestModel, string sessionToken, System.Action<Result.UpdateCollectableHandlerResult> callback = null);

		void getMiniGameHandler(string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.GetMiniGameHandlerResult> callback = null);
		void getMiniGameHandler(string sessionToken, System.Action<Result.GetMiniGameHandlerResult> callback = null);

		/// <summary>
		/// updateMiniGameHandler and postMiniGameHandler send the same MiniGameRequestModel body;
		/// they differ only in the call made and its result type.
		/// </summary>
		void updateMiniGameHandler(Model.MiniGameRequestModel miniGameRequestModel, string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.UpdateMiniGameHandlerResult> callback = null);
		void updateMiniGameHandler(Model.MiniGameRequestModel miniGameRequestModel, string sessionToken, System.Action<Result.UpdateMiniGameHandlerResult> callback = null);

		/// <summary>
		/// The request carries only the session token and the optional query, so it names no state
		/// beyond what those two hold.
		/// </summary>
		void deleteGameStateHandler(string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.DeleteGameStateHandlerResult> callback = null);
		void deleteGameStateHandler(string sessionToken, System.Action<Result.DeleteGameStateHandlerResult> callback = null);

		void postMiniGameHandler(Model.MiniGameRequestModel miniGameRequestModel, string sessionToken, System.Collections.Generic.Dictionary<string,string> queryParams, Action<Result.PostMiniGameHandlerResult> callback = null);
		void postMiniGameHandler(Model.MiniGameRequestModel miniGameRequestModel, string sessionToken, System.Action<Result.PostMiniGameHandlerResult> callback = null);
    }
}
