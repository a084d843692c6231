using System;
using System.Collections;
using System.Collections.Generic;
using com.norvedor.videobingo.meta;
using Raltero.Services.NetworkServices;
using Modules.Game.Scripts.App;
using Newtonsoft.Json;
using Seam.SDK;
using Seam.SDK.videobingo;
using Seam.SDK.videobingo.Model;
using Seam.SDK.videobingo.Result;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
	/// <summary>
	/// Client for the Seam video bingo calls. Every request takes the current session token, and
	/// failures go through SEAMTools.ProcessResult with the reconnect dialog service. Each retry
	/// callback calls the same method again with the same arguments, so a request can be sent more
	/// than once.
	/// </summary>
	public class VBSeamService : IVBNetworkService, IDisposable
	{
		/// <summary>
		/// Set to null by Dispose, so calls made after disposal hit a null client.
		/// </summary>
		private SeamVideobingo _seamVideoBingoService;
		
		private readonly INetworkUserService _userService;
		private readonly IGameReconnectDialogService _reconnectDialogService;

		private IMesmoSessionState mesmoSessionState;
		private IVbEngineConfig vbSlotConfig;
		
		private Action gameRelationCallback;
		private Action configReceivedCallback;
		
		/// <summary>
		/// Builds its own Seam client from the given environment instead of receiving one through
		/// injection.
		/// </summary>
		public VBSeamService(INetworkUserService userService, IGameReconnectDialogService reconnectDialogService, SeamEnvironment environment)
		{
			_userService = userService;
			_reconnectDialogService = reconnectDialogService;

			SeamService seamService = new SeamService(environment);
			_seamVideoBingoService = seamService.GetSeamVideobingoClient();
		}

		#region Interface Methods
		
		/// <summary>
		/// Only the game relation callback runs here. The config callback is kept and runs later,
		/// once InitSpinService gets the engine config back.
		/// </summary>
		public void Init(Action gameRelationCallback, Action configReceivedCallback)
		{
			this.gameRelationCallback = gameRelationCallback;
			this.configReceivedCallback = configReceivedCallback;
			
			gameRelationCallback?.Invoke();
		}

		/// <summary>
		/// Asks for the engine config and stores it, converted to T. On retry the whole request is
		/// sent again with the same type arguments.
		/// </summary>
		public void InitSpinService<T,U,V>()
			where T: VbEngineConfig<U,V>, new()
			where U: IVbMiniGameEngine
			where V: IVBClientConfig
		{
			// The session token is read when the request is sent, so each retry picks up the
			// current session.
			_seamVideoBingoService.getEngineConfig((_userService.CurrentSession.SessionToken),
				result => {

					SEAMTools.ProcessResult(result, _reconnectDialogService, response => {
						OnVBEngineConfigReceived<T,U,V>(response);
					}, ()=> {
							InitSpinService<T,U,V>();
					});
				});
		}

		/// <summary>
		/// Handles the response from a success call of getEngineConfig.
		/// Refactors the received response into VBBingoConfig object type
		/// and assigns vbSlotConfig with this value.
		/// </summary>
		/// <param name="engineConfigResult"></param>
		private void OnVBEngineConfigReceived<T,U,V>(GetEngineConfigResult engineConfigResult)
			where T:VbEngineConfig<U,V>, new()
			where U:IVbMiniGameEngine
			where V:IVBClientConfig
		{
			// A failed conversion is logged and not thrown. vbSlotConfig then keeps its earlier
			// value, which is null on the first load.
			try
			{
				vbSlotConfig = VBResponseConverter.FromEngineConfigResultToBingoConfig<T,U,V>(engineConfigResult);
			}
			catch (Exception ex)
			{
				VBLog.LogHandledException(ex);
			}

            // Runs whether or not the conversion worked, so the game moves on. It must check
            // GetVBConfig for null.
            configReceivedCallback?.Invoke();
        }

		/// <summary>
		/// Returns null if no config has arrived yet, or if the stored config is not a T.
		/// </summary>
		public T GetVBConfig<T>() where T:class,IVbEngineConfig
		{
			return vbSlotConfig as T;
		}

		/// <summary>
		/// Gets the starting session state and passes it to the callback converted to T. The
		/// callback gets null if the conversion fails.
		/// </summary>
		public void GetInitialState<T>(Action<T> callback) where T:SessionState
		{
			_seamVideoBingoService
				.getInitialState((_userService.CurrentSession.SessionToken),
					result => {

						SEAMTools.ProcessResult(result, _reconnectDialogService, response => {
							OnVBInitialStateReceived(response, callback);
						}, () => {
							GetInitialState(callback);
						});
					});
		}
		
		/// <summary>
		/// Handles the response from success call of a getInitialState.
		/// Refactors the received response into Mesmo initial state.
		/// If callback is not null -> assign the refactored response to callback.
		/// </summary>
		/// <param name="initialStateResult"></param>
		/// <param name="callback"></param>
		private void OnVBInitialStateReceived<T>(GetInitialStateResult initialStateResult, Action<T> callback) where T:SessionState
		{
			// Stays default, which is null for a class, when the conversion throws. Callers get
			// null instead of an exception.
			T initialState = default(T);
            try
			{
			 	initialState = VBResponseConverter.FromVBSeamInitialStateToSessionState<T>(initialStateResult);
			}
			catch (Exception ex)
			{
				VBLog.LogHandledException(ex);
			}
			
			if (callback != null)
			{
				callback(initialState);
			}
		}

		/// <summary>
		/// Returns only what SetSessionState last stored. No network response writes this field.
		/// </summary>
		public IMesmoSessionState GetSessionState()
		{
			return mesmoSessionState;
		}
		
		/// <summary>
		/// Assigns value of mesmoSessionState.
		/// </summary>
		/// <param name="state"></param>
		public void SetSessionState(IMesmoSessionState state)
		{
			mesmoSessionState = state;
		}

		/// <summary>
		/// betPerCard is cast to int for the request. Only isFreeRoundSelected is taken from
		/// freeRoundData, so freeRoundData must not be null.
		/// </summary>
		public void PlayBingo(long betPerCard, int cardsSelected, string gameVersion, bool isWildBallSelected, bool isBonusPatternSelected, bool isExtraPatternSelected, bool applyFTUE, VBFreeRoundParams freeRoundData, Action<VBSpinResult> callback )
		{
			PlayBingoRequestModel playBingoRequest = new PlayBingoRequestModel()
			{
				betUnit = (int)betPerCard,
				cardCount = cardsSelected,
				isWildBallSelected = isWildBallSelected,
				isBonusPatternSelected =  isBonusPatternSelected,
				isExtraPatternSelected =  isExtraPatternSelected,
				applyFTUE = applyFTUE,
				isFreeRoundSelected = freeRoundData.isFreeRoundSelected,
				gameVersion = gameVersion
			};
			
			_seamVideoBingoService.postPlayBingoHandler(playBingoRequest, (_userService.CurrentSession.SessionToken), result => {
				
				SEAMTools.ProcessResult(result, _reconnectDialogService, response => {
					OnVBPlayBingoReceived(response, callback);
				}, () => {
					// The retry sends the same bet, cards and flags again. The game version is
					// resent as well, so the server sees the same request.
					PlayBingo(betPerCard, cardsSelected, gameVersion, isWildBallSelected, isBonusPatternSelected, isExtraPatternSelected, applyFTUE, freeRoundData, callback);
				});
			});
		}

		/// <summary>
		/// Handles the response from success call of postPlayBingo.
		/// Refactors the received response into a VBSpinResult.
		/// </summary>
		/// <param name="playBingoHandlerResult"></param>
		/// <param name="callback"></param>
		private void OnVBPlayBingoReceived(PostPlayBingoHandlerResult playBingoHandlerResult, Action<VBSpinResult> callback)
		{
			// Stays null when the conversion throws. The callback still runs and gets null.
			VBSpinResult vbSpinResult = null;
			
			try
			{
				vbSpinResult = VBResponseConverter.FromPlayBingoResultToSpinResult(playBingoHandlerResult);
			}
			catch (Exception ex)
			{
				VBLog.LogHandledException(ex);
			}
			
			if (callback != null)
			{
				callback(vbSpinResult);
			}
		}

		/// <summary>
		/// Leaves a breadcrumb first, then sends a normal collectible daub with no callback.
		/// </summary>
		public void DebugCollectibleDaub(int collectibleId, int count, string gameVersion)
		{
			VBLog.LeaveBreadcrumb("Debug collectible daub id:" + collectibleId + "; count:" + count + "; gameVersion:" + gameVersion);
            CollectibleDaub(collectibleId, count, gameVersion);
		}

		/// <summary>
		/// The callback is optional and takes no arguments, because the response body only goes to
		/// the log.
		/// </summary>
		public void CollectibleDaub(int collectibleID, int collectibleCount, string gameVersion, Action callback = null)
		{
			CollectibleRequestModel collectableRequestModel = new CollectibleRequestModel()
			{
				id = collectibleID,
				count = collectibleCount,
                gameVersion = gameVersion
			};
			
			_seamVideoBingoService.updateCollectableHandler(collectableRequestModel, (_userService.CurrentSession.SessionToken), result => {
				
				SEAMTools.ProcessResult(result, _reconnectDialogService, response => {
					// Passes the raw result rather than the processed response, because the
					// breadcrumb reads getResponseJson from it.
					OnCollectibleDaubResponse(result, callback);
				}, ()=> {
					CollectibleDaub(collectibleID, collectibleCount, gameVersion, callback);
				});
			});
		}
		
		private void OnCollectibleDaubResponse(UpdateCollectableHandlerResult updateCollectableHandlerResult, Action callback)
		{
			if (callback != null)
			{
				// The callback runs before the breadcrumb is written.
				callback();
			}

            VBLog.LeaveBreadcrumb("Collectible Daub Response:" + updateCollectableHandlerResult.getResponseJson);
		}

		/// <summary>
		/// Using PowerUp, applying an Extra Ball of this type.
		/// </summary>
		/// <param name="spinParameters"></param>
		/// <param name="callback"></param>
		public void UseExtraBall(VBSpinParameters spinParameters, Action<VBSpinResult> callback)
		{
			spinParameters.applyExtraBall = true;
			
			PostPowerUp(spinParameters, callback);
		}

		/// <summary>
		/// Using PowerUp, applying a Twice The Daubs of this type
		/// </summary>
		/// <param name="spinParameters"></param>
		/// <param name="callback"></param>
		public void UseGuaranteedExtraDaub(VBSpinParameters spinParameters, Action<VBSpinResult> callback)
		{
			spinParameters.applyGuaranteedDoubleDaub = true;
			
			PostPowerUp(spinParameters, callback);
		}

		/// <summary>
		/// Using PowerUp, applying a TRIGGER_DAUB of this type
		/// </summary>
		/// <param name="spinParameters"></param>
		/// <param name="callback"></param>
		public void UseGuaranteedSingleDaub(VBSpinParameters spinParameters, Action<VBSpinResult> callback)
		{
			spinParameters.applyGuaranteedSingleDaub = true;
			
			PostPowerUp(spinParameters, callback);
		}

		/// <summary>
		/// Using PowerUp, applying a Wild Ball of this type.
		/// </summary>
		/// <param name="spinParameters"></param>
		/// <param name="callback"></param>
		public void UseWildBall(VBSpinParameters spinParameters, Action<VBSpinResult> callback)
		{
			spinParameters.applyWildBall = true;
			
			PostPowerUp(spinParameters, callback);
		}

		/// <summary>
		/// Calls the putPowerUpHandler service, and handles the response with success or error.
		/// </summary>
		/// <param name="spinParameters"></param>
		/// <param name="callback"></param>
		private void PostPowerUp(VBSpinParameters spinParameters,  Action<VBSpinResult> callback)
		{
			// wildNumber is sent as text. If it is null or does not parse, 0 is sent. For example,
			// "17" is sent as 17 and "" is sent as 0.
			int wildNumberIntValue = 0;
			int.TryParse(spinParameters.wildNumber, out wildNumberIntValue);
				
			PowerUpRequestModel powerUpRequest = new PowerUpRequestModel()
			{
				betUnit = (int)spinParameters.BetUnit,
				cardCount = spinParameters.cardCount,
				applyWildBall = spinParameters.applyWildBall,
				wildNumber = wildNumberIntValue,
				applyGuaranteedSingleDaub = spinParameters.applyGuaranteedSingleDaub,
				applyGuaranteedDoubleDaub = spinParameters.applyGuaranteedDoubleDaub,
				powerUpType = spinParameters.powerUpType,
				applyExtraBall = spinParameters.applyExtraBall
			};
			
			_seamVideoBingoService.putPowerUpHandler(powerUpRequest, (_userService.CurrentSession.SessionToken), (PutPowerUpHandlerResult result) => {
				
				SEAMTools.ProcessResult(result, _reconnectDialogService, response => {
					OnPowerUpReceived(result, callback);
				}, ()=> {
					// A retry reuses the same parameters object, so every apply flag set before
					// the first attempt is sent again.
					PostPowerUp(spinParameters, callback);
				});
			});
		}

		/// <summary>
		/// Handles the result from success call of postPowerUp.
		/// If callback is not null, calls the conversion method from this response to VBSpinResult type, and assign the return value into the callback.
		/// </summary>
		/// <param name="powerUpHandlerResult"></param>
		/// <param name="callback"></param>
		private void OnPowerUpReceived(PutPowerUpHandlerResult powerUpHandlerResult,  Action<VBSpinResult> callback)
		{
			VBSpinResult vbSpinResult = null;

			try
			{
				vbSpinResult = VBResponseConverter.FromPowerUpResultToSpinResult(powerUpHandlerResult);
			}
			catch (Exception ex)
			{
				VBLog.LogHandledException(ex);
			}
			
			if (callback != null)
			{
				callback(vbSpinResult);
			}
		}
		
		/// <summary>
		/// Calls the putVerifyBingoHandler service, and handles the response with success or error.
		/// </summary>
		/// <param name="spinParameters"></param>
		/// <param name="callback"></param>
		public void VerifyBingo(VBSpinParameters spinParameters, Action<VBSpinResult> callback)
		{
			// The daubed balls go out as one JSON string and not as a nested list. For example,
			// [["B1","I16"]] becomes the text [["B1","I16"]].
			VerifyBingoRequestModel verifyBingoRequest = new VerifyBingoRequestModel()
			{
				betUnit = (int)spinParameters.BetUnit,
				cardCount = spinParameters.cardCount,
				verifyBingo = spinParameters.verifyBingo,
				daubedBallList = (JsonConvert.SerializeObject(spinParameters.daubedBallList)),
				isBonusPatternSelected = spinParameters.isBonusPatternSelected,
				isExtraPatternSelected = spinParameters.isExtraPatternSelected
			};
				
			_seamVideoBingoService.putVerifyBingoHandler(verifyBingoRequest, (_userService.CurrentSession.SessionToken), result => {
				
				SEAMTools.ProcessResult(result, _reconnectDialogService, response => {
					OnVerifyBingoReceive(result, callback);
				}, ()=> {
					VerifyBingo(spinParameters, callback);
				});
			});
		}

		/// <summary>
		/// Handles the result from success call of postVerifyBingo.
		/// If callback is not null, calls the conversion method from this response to VBSpinResult type, and assign the return value into the callback.
		/// </summary>
		/// <param name="verifyBingoResponse"></param>
		/// <param name="callback"></param>
		private void OnVerifyBingoReceive(PutVerifyBingoHandlerResult verifyBingoResponse, Action<VBSpinResult> callback)
		{
			VBSpinResult vbSpinResult = null;
			
			try
			{
				vbSpinResult = VBResponseConverter.FromVerifyBingoResultToSpinResult(verifyBingoResponse);
			}
			catch (Exception ex)
			{
				VBLog.LogHandledException(ex);
			}
			
			if (callback != null)
			{
				callback(vbSpinResult);
			}
		}
		
		/// <summary>
		/// Calls the getMiniGameHandler service, and handles the response with success or error.
		/// Handles response calling the conversion from this response type to a generic one,
		/// and receive this conversion into a callball.
		/// </summary>
		/// <param name="miniGameRootObj"></param>
		/// <param name="callback"></param>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="U"></typeparam>
		public void GetMiniGameData<T, U>(T miniGameRootObj, Action<U> callback) where U:class, IMetaSpinResultVO
		{

			// miniGameRootObj is not sent here. It is only carried along so a retry can repeat the
			// call.
			_seamVideoBingoService.getMiniGameHandler((_userService.CurrentSession.SessionToken), result => {
				
				SEAMTools.ProcessResult(result, _reconnectDialogService, response => {
					OnMiniGameDataReceive(result.MiniGameResponseModel, callback);
				}, ()=> {
					GetMiniGameData(miniGameRootObj, callback);
				});
			});
		}

		/// <summary>
		/// Calls the postMiniGameHandler service, and handles the response with success or error.
		/// Handles response calling the conversion from this response type to a generic one,
		/// and receive this conversion into a callball.
		/// </summary>
		/// <param name="miniGameRootObj"></param>
		/// <param name="callback"></param>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="U"></typeparam>
		public void PostMiniGameData<T, U>(T miniGameRootObj, Action<U> callback) where U:class, IMetaSpinResultVO
		{
			// Serializing and then deserializing turns any root object into a string-keyed
			// dictionary of its JSON fields. This uses the JsonProperty names, and nested objects
			// stay as Json.NET tokens.
			Dictionary<string, object> jsonRequestModel = 
				JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(miniGameRootObj));
			
			MiniGameRequestModel miniGameRequestModel = new MiniGameRequestModel()
			{
				request = jsonRequestModel
			};
			
			_seamVideoBingoService.postMiniGameHandler(miniGameRequestModel, (_userService.CurrentSession.SessionToken), result => {
				
				SEAMTools.ProcessResult(result, _reconnectDialogService, response => {
					OnMiniGameDataReceive(result.MiniGameResponseModel, callback);
				}, ()=> {
					// A failure here retries with the GET handler, so the mini-game data is not
					// posted a second time.
					GetMiniGameData(miniGameRootObj, callback);
				});
			});
		}

		/// <summary>
		/// Handles the response from success call of getMiniGameHandler or postMiniGameHandler.
		/// Call the correct converter method with the received response as parameter.
		/// If callback is not null, calls it.
		/// </summary>
		/// <param name="miniGameResponseModel"></param>
		/// <param name="callback"></param>
		/// <typeparam name="U"></typeparam>
		private void OnMiniGameDataReceive<U>(MiniGameResponseModel miniGameResponseModel, Action<U> callback) where U:class
		{
			// Stays null when the conversion throws or gives a different type, because of the
			// class constraint on U.
			U convertedObject = null;
			
			try
			{
				convertedObject = VBResponseConverter.FromMiniGameResponseToMetaSpinResult<U>(miniGameResponseModel);
			}
			catch (Exception ex)
			{
				VBLog.LogHandledException(ex);
			}

			if (callback != null)
			{
				callback(convertedObject);
			}
		}

		/// <summary>
		/// Calls the deleteGameStateHandler service and handles the return message as a string.
		/// </summary>
		/// <param name="callback"></param>
		public void ClearGameState(Action<string> callback)
		{
			_seamVideoBingoService.deleteGameStateHandler((_userService.CurrentSession.SessionToken), result => {
				
				SEAMTools.ProcessResult(result, _reconnectDialogService, response => {
                    // Passes the raw response JSON to the callback without parsing it.
                    callback?.Invoke(result.getResponseJson);
				}, ()=> {
					ClearGameState(callback);
				});
			});
		}
		#endregion
		/// <summary>
		/// Utility timer function for game code to call on routines of certain services. 
		/// Should be using SEAM events instead.
		/// </summary>
		/// <param name="timeOut"></param>
		/// <param name="onTimeOut"></param>
		/// <returns></returns>
		public IEnumerator CallbackTimeoutTimer(float timeOut, System.Action onTimeOut)
		{
			float timer = 0;

			// With a timeOut of zero or less the loop never runs, and onTimeOut is called on the
			// first step.
			while (timer < timeOut)
			{
				timer += Time.deltaTime;
				yield return null;
			}

			onTimeOut?.Invoke();
		}

		public void Dispose()
		{
			// Drops the client reference. Callbacks already in flight can still arrive.
			_seamVideoBingoService = null;
		}
	}
}
