/*
 * Reports a finished sub level or a whole node to the server. It locks the UI, builds a fresh saga
 * request with completion flags and save data taken from MetaSagaModel, sends a reward analytics
 * event, and submits the request through ProcessNodeComplete. The injected isNodeComplete chooses
 * between the sub-level branch and the level branch. The server reply comes back through
 * OnCallbackPvt, which updates the collectible target and passes the result to the base
 * OnCallback.
 */
using System;
using System.Collections.Generic;
using com.norvedor.videobingo.commands;
using com.norvedor.videobingo.messages;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Zenject;


namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class OnMetaSagaNodeCompletionCommand : OnMetaProgressNodeComplete
	{
		#region Inject

		[Inject] private IContainerManager containerManager;
		[Inject] public INodeProgressionModel progressionModel { get; set; }
		[Inject] public VbSendAnalytics vbSendAnalytics { get; set; }
		[Inject] public bool isNodeComplete { get; set; }
		[Inject] public MetaSagaModel sagaModel { get; set; }
		[Inject] public MetaGameObjectRefs metaGameObjectRefs { get; set; }
		[Inject] public GameModel gameModel { get; set; }
		[Inject] public VBAnalyticsSignal vbAnalyticsSignal { get; set; }

		#endregion Inject

		public override void Execute()
		{
			metaGameObjectRefs.GetBackToBingoBtn().interactable = false;

			enableUIInteraction.Dispatch(false);

			MetaSagaMiniGameRoot metaSagaMiniGameRoot = new MetaSagaMiniGameRoot();
			metaSagaMiniGameRoot.rootObject = new MetaSagaSessionState();
			MetaSagaMiniGameSpinParams metaSagaMiniGameSpinParams = metaSagaMiniGameRoot.rootObject.GetMiniGameSpinParams<MetaSagaMiniGameSpinParams>() as MetaSagaMiniGameSpinParams;

			if (isNodeComplete == false) // LEVEL IS NOT COMPLETE. SET SUB LEVEL COMPLETE
			{
				metaSagaMiniGameSpinParams.currentNodeComplete = false;

				// A sub level with a zero award sends no reward event.
				long previousSubLevelReward = sagaModel.currentSubLevel.award;
				if (previousSubLevelReward != 0)
				{
					SendRewardAnalyticsEvent(sagaModel.CurrentLevel, sagaModel.currentSubLevel.id, previousSubLevelReward, sagaModel.currentSubLevel.collectiblesRequired);
				}
			}
			else // LEVEL IS COMPLETE
			{
				// The level reward adds the award already recorded in the last result to the
				// configured award: 200 recorded plus 500 configured reports 700, with
				// sub_level_id 0.
				long levelPreviousReward = sagaModel.GetLevelAwards(sagaModel.CurrentLevel);
				long levelPresentReward = sagaModel.GetAwardForLevel(sagaModel.CurrentLevel);
				long levelReward = levelPreviousReward + levelPresentReward;
				
				SendRewardAnalyticsEvent(sagaModel.CurrentLevel, 0, levelReward, sagaModel.currentSubLevel.collectiblesRequired);
			}

			// The two flags are opposites: a sub-level save sets isSubLevelComplete, and a node
			// save sets isNodeComplete in the save data.
			metaSagaMiniGameSpinParams.isSubLevelComplete = !isNodeComplete;
			metaSagaMiniGameSpinParams.saveData = new MetaSagaSaveData(sagaModel.CurrentLevel, sagaModel.currentSubLevel.id, isNodeComplete);

			// A finished node also triggers the milestone check, with false as its argument.
			if (metaSagaMiniGameSpinParams.saveData.isNodeComplete) {
				checkMileStoneCompleteSignal.Dispatch(false);
			}

			// When mock data is active the server is skipped and the base callback runs at once
			// with no result.
			if (MockData.IsActive())
			{
				OnCallback(null, true, true);
			}
			else
			{
				ProcessNodeComplete<MetaSagaMiniGameRoot, MetaSagaSpinResultVO, MetaSagaMiniGameSpinParams>(metaSagaMiniGameRoot, OnCallbackPvt, isNodeComplete);
			}

			Retain();
		}

		#region CallBacks

		private void OnCallbackPvt(MetaSagaSpinResultVO result)
		{
			try
			{
				if (result != null)
				{
					VBLog.LeaveBreadcrumb(@"[OnMetaSagaNodeCompletionCommand]: OnCallbackPvt: Result: " + JsonConvert.SerializeObject(result));
				}
				else
				{
					VBLog.LeaveBreadcrumb(@"[OnMetaSagaNodeCompletionCommand]: OnCallbackPvt: HasException");
				}

				// A successful reply resets collectionsModel.maxRequired to the number of
				// collectibles the returned current level requires, or 0 if that level is not in
				// the config.
				if (result != null)
				{
					collectionsModel.maxRequired = sagaModel.GetCollectiblesRequiredForLevel(result.GetCurrentLevel());
				}

				IMetaSpinResultVO metaPf = (result == null) ? null : result;

				// A null result is passed on as a failure through the second argument.
				OnCallback(metaPf, result == null, false);
			}
			catch (Exception e)
			{
				VBLog.LogHandledException(new LogException("[OnMetaSagaNodeCompletionCommand]: OnCallbackPvt: Error", e));
			}
		}

		#endregion

		protected void SendRewardAnalyticsEvent(int level, int subLevel, long reward, int collectibleDaubed)
		{
			var data = new Dictionary<string, object>();

			data.Add("game_name", "video_bingo");
			data.Add("TLCname", gameModel.tlcName);
			data.Add("MetagameType", gameModel.metagameType);
			data.Add("level_id", level);
			data.Add("sub_level_id", subLevel);
			data.Add("coins_gained", reward);
			data.Add("collectibles_daubed", collectibleDaubed);
			// The balance reported is the current token balance plus this reward; for example,
			// 1000 plus 700 gives 1700.
			data.Add("coins_balance", containerManager.GetTokenBalance() + reward);
			data.Add("raltero_credits_balance", containerManager.GetCreditBalance());
			
			// A session id of 0 marks a lobby launch, so no session_id is sent; any other id is
			// sent with the trigger "ingame".
			if (gameModel.VBSessionID == 0)
			{
				data.Add("trigger", "game_lobby");
			}
			else
			{
				data.Add("session_id", gameModel.VBSessionID);
				data.Add("trigger", "ingame");
			}

			VbAnalyticDataVO vbAnalyticEvent = new VbAnalyticDataVO("BINGO", "MINIGAME", "REWARD");	

			foreach (var item in data)
			{
				vbAnalyticEvent.AddEventData(item.Key, item.Value);
			}
			
			vbAnalyticsSignal.Dispatch(vbAnalyticEvent);
		}
		
	}
}
