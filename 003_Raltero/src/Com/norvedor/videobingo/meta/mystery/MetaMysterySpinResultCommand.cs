/*
 * Handles a mystery spin result by copying the result, current level, room, sub-level status and
 * saved progress into the shared MetaMysteryModel, then driving the follow-up UI. A player new to
 * the metagame is held until the FTUE popup closes. When the result pays out and its save data
 * marks the node complete, the level reward panel is shown first. Every path ends in the delayed
 * ProcessMetagame step, which restores the navigation buttons when due, dispatches node status and
 * ProcessMysterySpinResult, and releases the command.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.mystery
{
    public class MetaMysterySpinResultCommand : MetaGameSpinResultCommand
    {
		[Inject]
        public NodeStatus nodeStatus { get; set; }

		[Inject]
		public MetaMysteryModel metaModel { get; set; }
		
		[Inject]
		public ProcessMysterySpinResult processResult { get; set; }

        [Inject]
        public ShowMysteryLevelRewardPanel showRewardPanel { get; set; }

        [Inject]
        public MysteryLevelRewardPanelClosed rewardPanelClosed { get; set; }

        [Inject]
        public OnMetaFTUEPopupClosed onFTUEPopupClosed { get; set; }

        [Inject]
        public MetaGameObjectRefs metaGameObjectRefs { get; set; }

        public override void Execute()
        {
            base.Execute();
            try
            {
                MetaMysterySpinResultVO spinResultVO = resultVO as MetaMysterySpinResultVO;
                VBLog.LeaveBreadcrumb("[MetaMysterySpinResultCommand]: spinResultVO: " + JsonConvert.SerializeObject(resultVO));

                metaModel.resultVO = spinResultVO;
                metaModel.currentLevel = spinResultVO.GetCurrentLevel();
                metaModel.isMetaGameComplete = spinResultVO.metaGameWins.metaGameCompletionTriggered;

                MetaMysteryMiniGameSpinParams miniGameSpinParams = spinResultVO.newSessionState.GetMiniGameSpinParams<MetaMysteryMiniGameSpinParams>() as MetaMysteryMiniGameSpinParams;
                // RoomId and subLevelStatus are assigned before UpdateRoomData runs.
                metaModel.RoomId = metaModel.GetCurrentRoomId();
                metaModel.subLevelStatus = miniGameSpinParams.subLevelstatus;
                metaModel.UpdateRoomData();

                metaModel.saveData = miniGameSpinParams.saveData;

                // The save commands store the character name URL-escaped, so it is unescaped here.
                metaModel.CharacterName = WWW.UnEscapeURL(miniGameSpinParams.saveData.characterName);

                metaModel.IsIntroComplete = miniGameSpinParams.saveData.isIntroComplete;
                metaModel.IsOutroComplete = miniGameSpinParams.saveData.isOutroComplete;
                metaModel.SkipCountForLevel = miniGameSpinParams.saveData.SkipCountForLevel;
                metaModel.HintCountForLevel = miniGameSpinParams.saveData.HintCountForLevel;

				VBLog.LeaveBreadcrumb("[MetaMysterySpinResultCommand]: MysteryModel : " + JsonConvert.SerializeObject(metaModel));

                // Retain keeps the command alive until the FTUE popup closes; the listener removes
                // itself on the first close.
                if (playerModel.IsUserNewToMetagame)
                {
                    onFTUEPopupClosed.AddListener(OnMetaFTUEPopupClosed);
                    Retain();
                }
                else
                {
                    ProcessMysteryResult();
                }
            }
            catch (Exception e)
            {
                // Any failure while reading the result, such as a wrong result type or missing
                // spin params, is logged, and the command does not go on to process the result.
                VBLog.LogHandledException(new LogException("[MetaMysterySpinResultCommand]: DispatchResult: Error: ", e));
            }
        }

        private void OnMetaFTUEPopupClosed()
        {
            onFTUEPopupClosed.RemoveListener(OnMetaFTUEPopupClosed);
            // Waits half a second after the popup closes before processing the result.
            LeanTween.delayedCall(0.5f,ProcessMysteryResult);
        }

        private void ProcessMysteryResult()
        {
            // A payout with save data marking the node complete goes through the reward panel. A
            // payout without that, or no payout at all, goes straight to ProcessMetagame.
            if (metaModel.resultVO.totalPayout > 0)
            {
                Retain();
                if (metaModel.resultVO.metaGameWins.saveData == null || !metaModel.resultVO.metaGameWins.saveData.isNodeComplete)
                {
                    ProcessMetagame(0f);
                }
                else
                {
                    HandleRewardPanel();
                }
            }
            else
            {
                Retain();
                ProcessMetagame(0f);
            }
        }

        private void ProcessMetagame(float delay = .5f)
        {
			// Runs after a fixed half-second delay. The back and help buttons are turned back on
			// when save data is null or marks the node complete. Node status is then dispatched
			// with the result's level status, followed by the process signal and Release.
			LeanTween.delayedCall(0.5f,()=>{
				if (metaModel.resultVO.metaGameWins.saveData == null || metaModel.resultVO.metaGameWins.saveData.isNodeComplete)
				{
					metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(true);
					metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
				}
				nodeStatus.Dispatch(metaModel.resultVO.metaGameWins.levelStatus,true);
				processResult.Dispatch();
				Release();
			});
        }

        private void HandleRewardPanel()
        {
            MetaMysterySpinResultVO spinResultVO = metaModel.resultVO;
            // The panel receives the current level and total payout; when it closes, the listener
            // removes itself and ProcessMetagame runs.
            MetaMysteryRewardVO mysteryRewardVO = new MetaMysteryRewardVO(spinResultVO.GetCurrentLevel(), spinResultVO.totalPayout);
            showRewardPanel.Dispatch(mysteryRewardVO);
            rewardPanelClosed.AddListener(OnLevelRewardPanelClosed);
            Retain();
        }

        private void OnLevelRewardPanelClosed()
        {
            rewardPanelClosed.RemoveListener(OnLevelRewardPanelClosed);
            ProcessMetagame();
        }
    }
}
