/*
 * Runs a metagame save that ends the command asynchronously. Execute retains the command and shows
 * a loading indicator. A subclass then calls SendSaveData or GetMiniGameData, which copy the
 * session's engine and type into the request. SendSaveData either posts the request or, when
 * saving does not apply, returns to bingo and finishes at once. OnCallback applies the token
 * balance and collectibles and then schedules DispatchResult. That coroutine returns to bingo,
 * resets the model on success, hides the indicator, removes the coroutine manager and releases the
 * command.
 */
using UnityEngine;
using Zenject;
using System.Collections;
using System;

namespace com.norvedor.videobingo.meta
{
	public class MetaGameSaveProgressCommand : VBCommand
	{
		[Inject]
		private CommonGameObjectRefs commonGameObjectRefs;
		[Inject]
		private IContainerManager containerManager;
		[Inject]
		private IVBNetworkService networkService;
		[Inject]
		private MetaGameInitialiser metaGameInitialiser;

		/// <summary>
		/// Key for this command's coroutines; both finishing paths remove it.
		/// </summary>
		private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.MetaGameSaveProgressCommand";
		private const string LoadingText = "LOADING...";

		[InjectAttribute]
		public bool IsBackToBingoClicked { get; set; }

		[InjectAttribute]
		public IMetaGameModel metagameModel { get; set; }

		[InjectAttribute]
		public UpdateCollectible updateCollectibleSignal { get; set; }

		[InjectAttribute]
		public SetTokenBalanceSignal setTokenBalanceSignal { get; set; }

		[InjectAttribute]
		public OnBackToBingo onBackToBingo { get; set; }

		[InjectAttribute]
		public PlayerModel playerModel { get; set; }

		[InjectAttribute]
		public GameModel gameModel { get; set; }

		[InjectAttribute]
		public VBAnalyticsSignal vbAnalyticsSignal { get; set; }

		public override void Execute()
		{
			base.Execute();
			// Retain keeps the command alive until Release in SendSaveData's else branch or in
			// DispatchResult; the indicator shown next is hidden on those same paths.
			Retain();
			containerManager.ToggleActivityIndicator(true, LoadingText);
		}

		protected void SendSaveData<T, U, V>(T miniGameRootObj, Action<U> callback)
			where T : IMiniGameRoot
			where U : class, IMetaSpinResultVO
			where V : VBMiniGameSpinParams
		{
			// Convenience overload that always uses the Save option.
			SendSaveData<T, U, V>(miniGameRootObj, E_MetaGameOptions.Save, callback);
		}

		protected void SendSaveData<T, U, V>(T miniGameRootObj, E_MetaGameOptions callOption, Action<U> callback)
			where T : IMiniGameRoot
			where U : class, IMetaSpinResultVO
			where V : VBMiniGameSpinParams
		{
			// The request is posted when the metagame is unfinished and the initialiser allows
			// saving, or whenever the user is new to the metagame, even if the game is complete.
			if ((metagameModel.isMetaGameComplete == false && metaGameInitialiser.isSaveMetaGameData == MetaGameInitialiser.IsSaveMetaGameData.Yes) || playerModel.IsUserNewToMetagame)
			{
				// Engine and type come from the current session's params, so the outgoing request
				// names the same engine as the live session.
				IMiniGameSpinParams miniGameParamsOld = networkService.GetSessionState().GetMiniGameSpinParams<V>();
				string engineConfigOld = miniGameParamsOld.GetMiniGameEngine();
				string engineOld = miniGameParamsOld.GetMiniGameType();

				IMiniGameSpinParams miniGameParams = miniGameRootObj.GetMesmoSessionState().GetMiniGameSpinParams<V>();
				miniGameParams.SetMiniGameEngine(engineConfigOld);
				miniGameParams.SetMiniGameType(engineOld);
				miniGameParams.SetOption(callOption);
				// FTUE is switched off both in the request and in the player model.
				if (playerModel.IsUserNewToMetagame)
				{
					miniGameParams.SetTlcFTUEActive(false);
					playerModel.IsTLCFtueActive = false;
				}

				networkService.PostMiniGameData(miniGameRootObj, callback);
			}
			else
			{
				// With no save to make, the command finishes here the same way DispatchResult
				// does, except that ResetOnSave is not called.
				onBackToBingo.Dispatch();
				containerManager.ToggleActivityIndicator(false, "");
				CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
				Release();
			}
		}

		/// <summary>
		/// Same engine and type copy as SendSaveData, but with the Click option, no save-condition
		/// check, and no Release of its own.
		/// </summary>
		protected void GetMiniGameData<T, U, V>(T miniGameRootObj, Action<U> callback)
			where T : IMiniGameRoot
			where U : class, IMetaSpinResultVO
			where V : VBMiniGameSpinParams
		{
			IMiniGameSpinParams miniGameParamsOld = networkService.GetSessionState().GetMiniGameSpinParams<V>();
			string engineConfigOld = miniGameParamsOld.GetMiniGameEngine();
			string engineOld = miniGameParamsOld.GetMiniGameType();

			IMiniGameSpinParams miniGameParams = miniGameRootObj.GetMesmoSessionState().GetMiniGameSpinParams<V>();
			miniGameParams.SetMiniGameEngine(engineConfigOld);
			miniGameParams.SetMiniGameType(engineOld);
			miniGameParams.SetOption(E_MetaGameOptions.Click);

			networkService.GetMiniGameData(miniGameRootObj, callback);
		}

		protected void OnCallback(IMetaSpinResultVO Result, bool hasException)
		{
			try
			{
				if (!hasException)
				{
					VBLog.LeaveBreadcrumb("[MetaGameSaveProgressCommand]: OnCallback: " + Newtonsoft.Json.JsonConvert.SerializeObject(Result));

					// A returned balance is applied only if it is not below the local one: 1200
					// against 1000 sets 1200, while 900 against 1000 only logs a warning.
					if (Result.GetTokenBalance() >= containerManager.GetTokenBalance())
					{
						setTokenBalanceSignal.Dispatch(Result.GetTokenBalance(), false);
					}
					else
					{
						Debug.LogWarning("[MetaGameSaveProgressCommand]: token balance mismatch ... GetTokenBalance() = " + containerManager.GetTokenBalance() + ",  saveCallResultToken = " + Result.GetTokenBalance());
					}

					var collectibles = Result.GetCollectibles();
					if (collectibles != null)
					{
						updateCollectibleSignal.Dispatch(collectibles);
					}
				}
				else
				{
					VBLog.LeaveBreadcrumb("[MetaGameSaveProgressCommand]: OnCallback: HasException");
				}
			
				// DispatchResult is scheduled whether or not the call failed, so the indicator is
				// always cleared and the command released.
				CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, DispatchResult(hasException));
			}
			catch (Exception e)
			{
				// If this throws before the coroutine starts, the result is dispatched as failed so
				// the indicator is cleared and the command released.
				VBLog.LogHandledException(new LogException("[MetaGameSaveProgressCommand]: OnCallback: Error", e));
				CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, DispatchResult(true));
			}
		}

		protected IEnumerator DispatchResult(bool hasException)
		{
			//wait until next frame, if we dont wait then for some reason front/back buttons magically get disabled in fact ALL buttons become disabled for some reason
			yield return new WaitForEndOfFrame();

			onBackToBingo.Dispatch();
			if (hasException == false)
			{
				// The model is reset only after a successful save; a failed call leaves its
				// progress in place.
				metagameModel.ResetOnSave();
			}

			containerManager.ToggleActivityIndicator(false, "");
			CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
			Release();
		}
	}
}
