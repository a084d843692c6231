using UnityEngine;
using Zenject;
using System.Collections;
using System;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta
{
	public class OnMetaProgressNodeComplete : VBCommand
	{
		[Inject]
		private CommonGameObjectRefs commonGameObjectRefs;
		[Inject]
		private IVBNetworkService networkService;
		[Inject]
		private DialogManager dialogManager;

		private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.OnMetaProgressNodeComplete";


		[InjectAttribute]
		public OnMetaSpinResult onMetaSpinResult { get; set; }

		[InjectAttribute]
		public IMetaGameModel metaGameModel { get; set; }

		[InjectAttribute]
		public CheckMilestoneCompleteSignal checkMileStoneCompleteSignal { get; set; }

		[InjectAttribute]
		public CollectionsModel collectionsModel { get; set; }

		[InjectAttribute]
		public SetTokenBalanceSignal setTokenBalanceSignal { get; set; }

		[InjectAttribute]
		public OnBackToBingo onBackToBingo { get; set; }

		[InjectAttribute]
		public PlayerModel playerModel { get; set; }

		[InjectAttribute]
		public EnableUIInteraction enableUIInteraction { get; set; }

		[InjectAttribute]
		public MetaGameObjectRefs metaGameObjectRefs { get; set; }

		public override void Execute()
		{
			base.Execute();

			// Checks the completion popup for the finished level before the next one is posted.
			checkMileStoneCompleteSignal.Dispatch(false);
			// The back button and other UI stay locked until DispatchResult restores them.
			metaGameObjectRefs.GetBackToBingoBtn().interactable = false;
			enableUIInteraction.Dispatch(false);

			// Held until DispatchResult releases it in its finally block.
			Retain();
		}

		protected void ProcessNodeComplete<T, U, V>(T miniGameRootObj, Action<U> callback, bool setCurrentNodeComplete = true)
			where T : IMiniGameRoot
			where U : class, IMetaSpinResultVO
			where V : VBMiniGameSpinParams
		{
			ProcessNodeComplete<T, U, V>(miniGameRootObj, E_MetaGameOptions.Save, callback, setCurrentNodeComplete);
		}

		protected void ProcessNodeComplete<T, U, V>(T miniGameRootObj, E_MetaGameOptions callOption, Action<U> callback, bool setCurrentNodeComplete = true)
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
			// Marks the node done before posting; callers pass false to post without advancing.
			if (setCurrentNodeComplete)
				miniGameParams.SetCurrentNodeComplete();
			miniGameParams.SetOption(callOption);
			if (playerModel.IsUserNewToMetagame)
			{
				miniGameParams.SetTlcFTUEActive(false);
				playerModel.IsTLCFtueActive = false;
			}

			CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, GetData(miniGameRootObj, callback));
		}

		private IEnumerator GetData<T, U>(T miniGameRootObj, Action<U> callback)
			where T : IMiniGameRoot
			where U : class, IMetaSpinResultVO
		{
			// Waits one frame at a time while a dialog is open before posting.
			while (dialogManager.CurrentDialog != null)
			{
				//this is a hack to ensure that the current dialog has been destroyed so we can proceed with the save call
				//if the dispatch to next episode is called before this dialog was destroyed by Unity then there will be a recursive call to load the next scene
				//waiting for the current dialog to be null is wonky but works. our previous attempt to use coroutines and delays to get this to work was not successful
				yield return null;
			}
			
			networkService.PostMiniGameData(miniGameRootObj, callback);
		}

		protected void OnCallback(IMetaSpinResultVO result, bool hasException, bool checkForIntroMilestone = true)
		{
			CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, DispatchResult(result, hasException, checkForIntroMilestone));
		}

		protected virtual IEnumerator DispatchResult(IMetaSpinResultVO result, bool hasException, bool checkForIntroMilestone = true)
		{
			//wait until next frame, if we dont wait then for some reason front/back buttons magically get disabled in fact ALL buttons become disabled for some reason
			yield return new WaitForEndOfFrame();

			try
			{
				if (!hasException)
				{
					VBLog.LeaveBreadcrumb("[OnMetaProgressNodeComplete]: Resposne : " + Newtonsoft.Json.JsonConvert.SerializeObject(result));

					// Model reset and balance update come before onMetaSpinResult so listeners see
					// the new state.
					metaGameModel.ResetOnNodeComplete();
					setTokenBalanceSignal.Dispatch(result.GetTokenBalance(), false);
					onMetaSpinResult.Dispatch(result);

					// After a successful post, the new current level is checked for an intro
					// popup.
					if (checkForIntroMilestone)
					{
						checkMileStoneCompleteSignal.Dispatch(true);
					}

				}
				else
				{
					VBLog.LogHandledException(new Exception("[OnMetaProgressNodeComplete]: Response : HasException"));
					// On failure the player is sent back to bingo and no milestone check runs.
					onBackToBingo.Dispatch();
				}

				metaGameObjectRefs.GetBackToBingoBtn().interactable = true;
				metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
				enableUIInteraction.Dispatch(true);

				CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
			}
			catch (Exception e)
			{
				VBLog.LogHandledException(new LogException("[OnMetaProgressNodeComplete]: DispatchResult: Error", e));
			}
			finally
			{
				// Release runs even if dispatching throws, but UI unlocking does not.
				Release();
			}
		}
	}
}
