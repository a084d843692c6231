/*
 * Commands that run the path-finder metagame's server round trips: showing it and fetching its
 * state, reading its engine config, handling a spin result, reporting a finished node, saving
 * progress and refreshing the session state. Each derives from a shared metagame command and
 * answers through a base-class callback (OnCallback, OnMiniGameCallback or OnSessionDataReceived).
 * Where the server's result is passed on, the failure flag is set exactly when that result is
 * null. When MockData is active, no request is sent and the same callbacks get null or canned data
 * instead. Results are stored on the injected MetaPathFinderModel, and signals drive the follow-up
 * work.
 */
using com.norvedor.videobingo.zenject;
using Zenject;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections;

#region logs

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class InitMetaPathFinderCommand : InitMetaGameCommand
	{
		[Inject] protected IVBNetworkService networkService;

		public override void Execute()
		{
			base.Execute();
		}

		/// <summary>
		/// Runs the shared extraction first, then takes the path-finder engine section from the
		/// network config and stores it on the model; the cast expects the bound metagame model to
		/// be a MetaPathFinderModel.
		/// </summary>
		protected override void ExtractConfigData()
		{
			base.ExtractConfigData();

			
			var model = metaGameModel as MetaPathFinderModel;
			var miniGameConfig = networkService.GetVBConfig<VbEngineConfig<VBMetaGameEngine, VBClientConfig>>();
			model.engineConfig = miniGameConfig.GetMiniGameEngine<MetaPathFinderGameEngine>();
			// The config is serialized back to JSON only so it can be logged as a warning.
			var json = JsonConvert.SerializeObject(model.engineConfig);
			Debug.LogWarning(" InitMetaPathFinderCommand  (metaModel) :\n" + json);
		}
	}
}

#endregion

#region Spin Result

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class MetaPathFinderSpinResultCommand : MetaGameSpinResultCommand
	{
		[Inject] public NodeStatus nodeStatus { get; set; }
		[Inject] public MetaPathFinderModel metaModel { get; set; }
		[Inject] public ProcessMetaPathFinderSpinResult processResult { get; set; }
		[Inject] public INodeProgressionModel progressionModel { get; set; }
		[Inject] public ShowMetaPathFinderRewardPanel showRewardPanel { get; set; }
		[Inject] public MetaPathFinderRewardPanelClosed rewardPanelClosed { get; set; }
		[Inject] public MetaGameObjectRefs metaGameObjectRefs { get; set; }

		/// <summary>
		/// Stores the result, its current level and its completion flag on the model before
		/// branching, so the reward path and ProcessMetagame read the same data. A positive payout
		/// delays processing until the reward panel closes; a payout of zero or less processes at
		/// once. An exception in this synchronous part is logged and not rethrown.
		/// </summary>
		public override void Execute()
		{
			base.Execute();

			try
			{
				var vo = resultVO as MetaPathFinderSpinResultVO;
				VBLog.LeaveBreadcrumb("[MetaPathFinderSpinResultCommand]: spinResultVO: " + JsonConvert.SerializeObject(resultVO));
				metaModel.resultVO = vo;
				metaModel.currentLevel = vo.GetCurrentLevel();
				metaModel.isMetaGameComplete = vo.metaGameWins.metaGameCompletionTriggered;

				if (vo.totalPayout > 0) {
					HandleRewardPanel();
				} else {
					ProcessMetagame();
				}
			}
			catch (Exception exp)
			{
				VBLog.LogHandledException(new LogException("[MetaPathFinderSpinResultCommand]: DispatchResult: Error: ", exp));
			}
		}

		/// <summary>
		/// Turns the back-to-bingo and help buttons back on, dispatches the level status map with
		/// true, then fires ProcessMetaPathFinderSpinResult.
		/// </summary>
		void ProcessMetagame()
		{
		    metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(true);
		    metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
		    nodeStatus.Dispatch(metaModel.resultVO.metaGameWins.levelStatus, true);
		    processResult.Dispatch();
		}

		/// <summary>
		/// Shows the reward panel with the current level and payout, listens for its close signal
		/// and calls Retain, which is paired with Release in OnPuzzRewardPanelClosed.
		/// </summary>
		void HandleRewardPanel() {
			MetaPathFinderSpinResultVO vo = metaModel.resultVO;
			MetaPathFinderRewardVO rewardVo = new MetaPathFinderRewardVO(vo.GetCurrentLevel(), vo.totalPayout);
			showRewardPanel.Dispatch(rewardVo);
			rewardPanelClosed.AddListener(OnPuzzRewardPanelClosed);
            Retain();
		}

		void OnPuzzRewardPanelClosed()
		{
			// Unsubscribes first so a later close dispatch cannot process the same result again,
			// then waits 0.5 seconds before processing and releasing the command.
			rewardPanelClosed.RemoveListener(OnPuzzRewardPanelClosed);
			LeanTween.delayedCall(0.5f, () => {
			    ProcessMetagame();
				Release();
            });
		}
	}
}

#endregion

#region Request/Save Data to Server

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class OnMetaPathFinderNodeCompletionCommand : OnMetaProgressNodeComplete
	{
		[Inject] public INodeProgressionModel progressionModel { get; set; }
		[Inject] public VbSendAnalytics vbSendAnalytics { get; set; }

		/// <summary>
		/// Builds a root holding a fresh session state and hands it to ProcessNodeComplete; the
		/// server reply arrives in OnCallbackPvt.
		/// </summary>
		public override void Execute()
		{
			base.Execute();

		    var root = new MetaPathFinderMiniGameRoot();
		    root.rootObject = new MetaPathFinderSessionState();
		    // In mock mode OnCallback gets null data with the failure flag set, the same way a
		    // null server response is reported.
		    if (MockData.IsActive())
		    {
		        OnCallback(null, true, true);
		    }
		    else
		    {
		        ProcessNodeComplete<MetaPathFinderMiniGameRoot, MetaPathFinderSpinResultVO, MetaPathFinderMiniGameSpinParams>(root, OnCallbackPvt, true);
		    }

			VBLog.LeaveBreadcrumb("[OnMetaPathFinderNodeCompletionCommand]: Request : " + JsonConvert.SerializeObject(root));
		}

		/// <summary>
		/// Logs the response or its absence, then forwards it with a failure flag of result ==
		/// null; an exception thrown by the base callback is caught and logged here.
		/// </summary>
		void OnCallbackPvt(MetaPathFinderSpinResultVO result)
		{
			try
			{
				if (result != null)
				{
					VBLog.LeaveBreadcrumb("[OnMetaPathFinderNodeCompletionCommand]: Response : " + JsonConvert.SerializeObject(result));
				}
				else
				{
					VBLog.LeaveBreadcrumb("[OnMetaPathFinderNodeCompletionCommand]: Response : HasException");
				}

				IMetaSpinResultVO data = result == null ? null : result;
				OnCallback(data, result == null, true);
			}
			catch (Exception exp)
			{
				VBLog.LogHandledException(new LogException("[OnMetaPathFinderNodeCompletionCommand]: OnCallbackPvt: Error", exp));
			}
		}
    }
}

#endregion

#region Save MetaGame Progress

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class SaveMetaPathFinderDataCommand : MetaGameSaveProgressCommand
	{
		/// <summary>
		/// Sends a fresh session root as the save; when the metagame is not complete, the node is
		/// marked not complete in the spin params first.
		/// </summary>
		public override void Execute()
		{
			base.Execute();

			var saveData = new MetaPathFinderMiniGameRoot();
			saveData.rootObject = new MetaPathFinderSessionState();
			var model = metagameModel as MetaPathFinderModel;
			
			if (!model.isMetaGameComplete)
			{
				// The spin params come from the session state built just above, so the flag is set
				// on the object that is actually sent.
				var metaGameSpinParams = saveData.GetMesmoSessionState().GetMiniGameSpinParams<MetaPathFinderMiniGameSpinParams>() as MetaPathFinderMiniGameSpinParams;
				metaGameSpinParams.currentNodeComplete = false;
			}

			if (MockData.IsActive())
			{
				OnCallback(null, true);
			}
			else
			{
				SendSaveData<MetaPathFinderMiniGameRoot, MetaPathFinderSpinResultVO, MetaPathFinderMiniGameSpinParams>(saveData, OnSaveCallback);
			}

			VBLog.LeaveBreadcrumb("[SaveMetaPathFinderDataCommand]: " + JsonConvert.SerializeObject(saveData));
		}

		/// <summary>
		/// The failure flag is true exactly when no result came back.
		/// </summary>
		protected void OnSaveCallback(MetaPathFinderSpinResultVO result)
		{
			IMetaSpinResultVO data = result == null ? null : result;
			OnCallback(data, result == null);
		}
	}
}

#endregion

#region Show MetaGame/Request MetaGameState

namespace com.norvedor.videobingo.meta.hiddenobject
{
	
	public class ShowMetaPathFinderCommand : ShowMetaGameCommand
	{
		[Inject] public InitMetaGameSignal initMetaGameSignal { get; set; }

		/// <summary>
		/// Dispatches InitMetaGameSignal, which the binder maps to InitMetaPathFinderCommand,
		/// before the state request is made.
		/// </summary>
		public override void Execute()
		{
			base.Execute();

			initMetaGameSignal.Dispatch();

			var root = new MetaPathFinderMiniGameRoot();
			root.rootObject = new MetaPathFinderSessionState();
			if (MockData.IsActive())
			{
				UseTestData();
			}
			else
			{
				GetMiniGameData<MetaPathFinderMiniGameRoot, MetaPathFinderSpinResultVO, MetaPathFinderMiniGameSpinParams>(root, OnCallback);
			}
		}

		/// <summary>
		/// A null result is logged as a handled exception but still passed on, with the failure
		/// flag set.
		/// </summary>
		protected void OnCallback(MetaPathFinderSpinResultVO result)
		{
			if (result != null)
			{
				VBLog.LeaveBreadcrumb("[ShowPathFinderCommand]: Response : " + JsonConvert.SerializeObject(result));
			}
			else
			{
				VBLog.LogHandledException(new Exception("[ShowPathFinderCommand]: MiniGameMove Failed!!!"));
			}

			OnMiniGameCallback(result, result == null);
		}

		/// <summary>
		/// Mock path: deserializes the canned move data and delivers it from a coroutine after 0.5
		/// seconds, so the callback runs later as a server reply would, always with the failure
		/// flag false.
		/// </summary>
		void UseTestData()
		{
			var vo = JsonConvert.DeserializeObject<MetaPathFinderSpinResultVO>(MockData.GetMiniGameMoveData());
			CoroutineManager.StartCoroutine("Default-Coroutine", TestCallback(vo));
		}

		IEnumerator TestCallback(MetaPathFinderSpinResultVO vo)
		{
			yield return new WaitForSeconds(.5f);
			OnMiniGameCallback(vo, false);
		}
	}
}

#endregion

#region Request GameEngine config and Values

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class UpdateMetaPathFinderSessionStateCommand : UpdateMetaGameSessionStateCommand
	{
		/// <summary>
		/// Skips base.Execute, asks avc for the initial session state and calls Retain so the
		/// command outlives Execute until the reply arrives.
		/// </summary>
		public override void Execute()
		{
			avc.GetInitialState<MetaPathFinderSessionState>(OnCallback);
			VBLog.LeaveBreadcrumb("[UpdateMetaPathFinderSessionStateCommand] Executed");
			Retain();
		}

		/// <summary>
		/// Passes a failure flag of true when no state came back, together with the possibly null
		/// result.
		/// </summary>
		void OnCallback(MetaPathFinderSessionState result)
		{
			VBLog.LeaveBreadcrumb("[UpdateMetaPathFinderSessionStateCommand]: Response : " + JsonConvert.SerializeObject(result));
			OnSessionDataReceived(result == null, result);
		}
	}
}

#endregion
