/*
 * Handles a meta spin result. It copies the result into MetaSagaModel and, after an optional
 * first-time intro popup, chooses between showing a reward panel, showing a milestone popup, or
 * refreshing the map right away. Each branch waits on a signal listener or a LeanTween delay.
 * Retain keeps the command alive until ProcessMetagame releases it, after that method has
 * re-enabled the UI and dispatched the node-status and process-result signals. The reward and
 * milestone paths chain: the reward panel closes, then the milestone check runs, then
 * ProcessMetagame.
 */
using System;
using com.norvedor.videobingo.commands;
using com.norvedor.videobingo.messages;
using Newtonsoft.Json;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class MetaSagaSpinResultCommand : MetaGameSpinResultCommand
	{
		#region Injections

		[Inject]
		public NodeStatus nodeStatus { get; set; }

		[Inject]
		public MetaSagaModel metaModel { get; set; }

		[Inject]
		public ProcessMetaSagaSpinResult processResult { get; set; }

		[Inject]
		public INodeProgressionModel progressionModel { get; set; }

		[Inject]
		public ShowMetaPathFinderRewardPanel showRewardPanel { get; set; }

		[Inject]
		public MetaPathFinderRewardPanelClosed rewardPanelClosed { get; set; }

		[Inject]
		public OnMetaFTUEPopupClosed onFTUEPopupClosed { get; set; }
		
		[Inject]
		public EnableUIInteraction enableUIInteraction { get; set; }

		[Inject]
		public CheckMilestoneCompleteSignal checkMileStoneCompleteSignal { get; set; }

		[Inject]
		public MetaGameObjectRefs metaGameObjectRefs { get; set; }

		[Inject]
		public GameModel gameModel { get; set; }

		[Inject]
		public IContainerManager containerManager { get; set; }

		#endregion Injections

		public override void Execute()
		{
			base.Execute();

			try
			{
				MetaSagaSpinResultVO metaSagaSpinResultVO = resultVO as MetaSagaSpinResultVO;

				VBLog.LeaveBreadcrumb($"[MetaSagaSpinResultCommand]: spinResultVO: {JsonConvert.SerializeObject(resultVO)}");

				metaModel.resultVO = metaSagaSpinResultVO;

				// Level and completion are written through MetaSagaModel to the shared
				// IMetaGameModel, so the later milestone checks in this command read the new
				// level.
				metaModel.CurrentLevel = metaSagaSpinResultVO.GetCurrentLevel();
				metaModel.IsMetaGameComplete = metaSagaSpinResultVO.metaGameWins.metaGameCompletionTriggered;

				MetaSagaMiniGameSpinParams metaSagaMiniGameSpinParams = metaSagaSpinResultVO.newSessionState.GetMiniGameSpinParams<MetaSagaMiniGameSpinParams>() as MetaSagaMiniGameSpinParams;

				// Sub-level fields are replaced only when the result carries a current sub level;
				// otherwise the model keeps its previous values.
				if (metaSagaMiniGameSpinParams.currentSubLevel != null)
				{
					metaModel.currentSubLevel = metaSagaMiniGameSpinParams.currentSubLevel;
					metaModel.subLevelStatus = metaSagaMiniGameSpinParams.subLevelstatus;
					metaModel.saveData = metaSagaMiniGameSpinParams.saveData;
				}
				
				// New users see the intro first: an analytics screen event is sent, and processing
				// resumes from OnMetaFTUEPopupClosed once that popup closes.
				if (playerModel.IsUserNewToMetagame) {
					containerManager.SendAnalyticSignal(new ScreenAnalyticSignal(
						containerManager.GetTokenBalance(), 
						containerManager.GetCreditBalance(),
						gameModel.tlcName,
						gameModel.metagameType,
						gameModel.VBSessionID,
						"metagameIntro",
						""));

					onFTUEPopupClosed.AddListener (OnMetaFTUEPopupClosed);
					Retain ();					
				} else {
					ProcessSagaResult();
				}
			}
			catch (Exception e)
			{
				VBLog.LogHandledException(new LogException("[MetaSagaSpinResultCommand]: DispatchResult: Error: ", e));
			}
		}

		private void OnMetaFTUEPopupClosed()
		{
			onFTUEPopupClosed.RemoveListener(OnMetaFTUEPopupClosed);

			// Processing continues half a second after the popup closes.
			LeanTween.delayedCall(0.5f, ProcessSagaResult);
		}

		#region Meta_Logic

		private void ProcessSagaResult()
		{
			if (metaModel.resultVO.totalPayout > 0)
			{
				// Some wins. Show the reward
				Retain();

				if (metaModel.resultVO.metaGameWins.saveData == null || metaModel.resultVO.metaGameWins.saveData.isNodeComplete == false)
				{
					// No node is completed. Just proceed
					ProcessMetagame(0.0f);
				}
				else
				{
					// We won tokens and completed a Node. Show the reward screen
					HandleRewardPanel();
				}
			}
			else
			{
				// No tokens won by the user. Move on
				Retain();

				// The milestone popup is requested only when the node is complete or has no save
				// data, and the current level is a milestone with a valid index that is also an
				// intro milestone. The popup's close is reported on the same FTUE popup signal.
				if (metaModel.IsNodeCompletion() && metaModel.isAMileStone(metaModel.CurrentLevel) && metaModel.GetMilestoneIndex(metaModel.CurrentLevel) != -1 && metaModel.IsIntroMileStone(metaModel.CurrentLevel))
				{
					checkMileStoneCompleteSignal.Dispatch(true);
					onFTUEPopupClosed.AddListener(OnMilestonePopupClosed);
				}
				else
				{
					ProcessMetagame(0.0f);
				}
			}
		}

		private void ProcessMetagame(float delay = 0.5f)
		{
			// Waits 0.5 seconds, then re-enables the back-to-bingo button, the help button and UI
			// interaction before pushing out the new statuses.
			LeanTween.delayedCall(0.5f, () =>
			{
				metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(true);
				metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
				enableUIInteraction.Dispatch(true);

				// A null sub-level map leaves the progression model's previous SubNodeStatus in
				// place.
				if (metaModel.subLevelStatus != null)
				{
					progressionModel.SubNodeStatus = metaModel.subLevelStatus;
				}

				nodeStatus.Dispatch(metaModel.resultVO.metaGameWins.levelStatus, true);
				processResult.Dispatch();

				Release();
			});
		}

		#endregion Meta_Logic

		#region Meta_RewardPanel_Logic

		private void HandleRewardPanel()
		{
			MetaSagaSpinResultVO metaSagaSpinResultVO = metaModel.resultVO;

			// The panel receives the result's current level and its total payout.
			MetaPathFinderRewardVO metaPathFinderRewardVO = new MetaPathFinderRewardVO(metaSagaSpinResultVO.GetCurrentLevel(), metaSagaSpinResultVO.totalPayout);

			showRewardPanel.Dispatch(metaPathFinderRewardVO);
			// OnPuzzRewardPanelClosed moves the flow on once the panel reports that it has closed.
			rewardPanelClosed.AddListener(OnPuzzRewardPanelClosed);
			Retain();
		}

		private void OnPuzzRewardPanelClosed()
		{
			rewardPanelClosed.RemoveListener(OnPuzzRewardPanelClosed);

			// Applies the same milestone test as ProcessSagaResult, this time after the reward
			// panel closes.
			if (metaModel.IsNodeCompletion() && metaModel.isAMileStone(metaModel.CurrentLevel) && metaModel.GetMilestoneIndex(metaModel.CurrentLevel) != -1 && metaModel.IsIntroMileStone(metaModel.CurrentLevel))
			{
				checkMileStoneCompleteSignal.Dispatch(true);
				onFTUEPopupClosed.AddListener(OnMilestonePopupClosed);
				Retain();
			}
			else
			{
				ProcessMetagame(0.5f);
			}
		}

		private void OnMilestonePopupClosed()
		{
			onFTUEPopupClosed.RemoveListener(OnMilestonePopupClosed);

			ProcessMetagame(0.5f);
		}

		#endregion Meta_RewardPanel_Logic
	}
}
