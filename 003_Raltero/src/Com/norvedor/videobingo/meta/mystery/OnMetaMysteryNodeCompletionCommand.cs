/*
 * Sends a mystery node or sub-level completion to the server, started with isNodeComplete. It
 * disables the back button and UI interaction and builds a fresh session state whose spin params
 * carry the character name, current node, found items and save flags. For a full node completion,
 * it first plays the outro dialog and sends hint and skip analytics. The request goes through the
 * base ProcessNodeComplete, and its response reaches the base OnCallback, with a failure flag when
 * the response is null.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.mystery
{
    public class OnMetaMysteryNodeCompletionCommand : OnMetaProgressNodeComplete
    {
        [Inject]
        public INodeProgressionModel progressionModel { get; set; }

        [Inject]
        public VbSendAnalytics vbSendAnalytics { get; set; }

        [Inject]
        public bool isNodeComplete { get; set; }

        [Inject]
        public ShowMetaDialog showMetaDialog { get; set; }

        [Inject]
        public MetaGameMysteryDialogCompleted metaGameMysteryDialogCompleted { get; set; }

        /// <summary>
        /// Set in Execute and read by the outro and request steps, so Execute must run first.
        /// </summary>
        private MetaMysteryModel mysteryModel;

        /// <summary>
        /// Built once in Execute and sent by ProcessMysteryNodeCompletion, which may run later,
        /// after the outro dialog closes.
        /// </summary>
        private MetaMysteryMiniGameRoot objToSerialize;

        public override void Execute()
        {
            metaGameObjectRefs.GetBackToBingoBtn().interactable = false;
            enableUIInteraction.Dispatch(false);
            objToSerialize = new MetaMysteryMiniGameRoot();
            objToSerialize.rootObject = new MetaMysterySessionState();
            mysteryModel = metaGameModel as MetaMysteryModel;

            MetaMysteryMiniGameSpinParams miniGameSpinParams = objToSerialize.rootObject.GetMiniGameSpinParams<MetaMysteryMiniGameSpinParams>() as MetaMysteryMiniGameSpinParams;

            if (!isNodeComplete)
                miniGameSpinParams.currentNodeComplete = false; // sending current complete as false to mean its linear complete 
    		// A sub-level completion (isNodeComplete false) sends currentNodeComplete false and
    		// isSubLevelComplete true. A full node completion leaves currentNodeComplete at its
    		// default and sends isSubLevelComplete false.
    		miniGameSpinParams.isSubLevelComplete = !isNodeComplete;
            if (miniGameSpinParams.saveData == null)
                miniGameSpinParams.saveData = new MetaMysterySaveData();
    		// Escaped for transport; MetaMysterySpinResultCommand unescapes the name when results
    		// come back.
    		miniGameSpinParams.saveData.characterName = WWW.EscapeURL(mysteryModel.CharacterName);
    	    miniGameSpinParams.saveData.levelId = progressionModel.CurrentNode;
    		// A finished node resets the intro and outro flags and clears the found items before
    		// they are copied into the request. A sub-level keeps the current flags and the hint
    		// and skip counts.
    		if (isNodeComplete)
            {
            	miniGameSpinParams.saveData.isIntroComplete = false;
            	miniGameSpinParams.saveData.isOutroComplete = false;
                mysteryModel.itemsFound.Clear();
            }
            else
            {
                miniGameSpinParams.saveData.isIntroComplete = mysteryModel.IsIntroComplete;
                miniGameSpinParams.saveData.isOutroComplete = mysteryModel.IsOutroComplete;
                miniGameSpinParams.saveData.SkipCountForLevel = mysteryModel.SkipCountForLevel;
                miniGameSpinParams.saveData.HintCountForLevel = mysteryModel.HintCountForLevel;
            }
            miniGameSpinParams.itemsFound = mysteryModel.itemsFound;
    		miniGameSpinParams.saveData.isNodeComplete = isNodeComplete;
    		
    		// A full completion waits for the outro dialog; Retain keeps the command alive until
    		// OnOutroComplete continues the request.
    		if(miniGameSpinParams.saveData.isNodeComplete)
            {
                showMetaDialog.Dispatch(new MetaGameDialogVO(mysteryModel.currentLevel,MetaGameDialogVO.DialogType.Outro));
                metaGameMysteryDialogCompleted.AddListener(OnOutroComplete);
                Retain();
            }
            else
            {
                ProcessMysteryNodeCompletion();
            }
        }
        
        private void ProcessMysteryNodeCompletion()
        {
            if (isNodeComplete)
            {
                // The milestone check is dispatched with false, only for a full node completion,
                // before the request is sent.
                checkMileStoneCompleteSignal.Dispatch(false);
            }
			
            base.ProcessNodeComplete<MetaMysteryMiniGameRoot, MetaMysterySpinResultVO, MetaMysteryMiniGameSpinParams>(objToSerialize, OnCallbackPvt, isNodeComplete);
            
            // Holds the command until the server response reaches OnCallbackPvt.
            Retain();
            VBLog.LeaveBreadcrumb("[OnMetaMysteryNodeCompletionCommand]: Request : " + JsonConvert.SerializeObject(objToSerialize));
        }

        private void OnOutroComplete(MetaGameDialogVO.DialogType dialogType)
        {
            // Completion of other dialog types is ignored, and the listener stays until the outro
            // finishes.
            if (dialogType == MetaGameDialogVO.DialogType.Outro)
            {
                metaGameMysteryDialogCompleted.RemoveListener(OnOutroComplete);
                metaGameObjectRefs.GetBackToBingoBtn().gameObject.SetActive(false);
                metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
                // Marks the outro done, then reports the level's hint and skip counts.
                // Convert.ToUInt16 throws OverflowException for counts outside 0 to 65535, which
                // would stop the request from being sent.
                mysteryModel.IsOutroComplete = true;

                // Analytics Hint 
                VbAnalyticsVO vbAnalyticsRecord = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.MetaMysteryHintInLevel, Convert.ToUInt16(mysteryModel.HintCountForLevel));
                vbSendAnalytics.Dispatch(vbAnalyticsRecord);
                // Analytics Skip
                vbAnalyticsRecord = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.MetaMysterySkipInLevel, Convert.ToUInt16(mysteryModel.SkipCountForLevel));
                vbSendAnalytics.Dispatch(vbAnalyticsRecord);
                ProcessMysteryNodeCompletion();
            }
        }

        private void OnCallbackPvt(MetaMysterySpinResultVO result)
        {
            try
            {
                if (result != null)
                {
                    VBLog.LeaveBreadcrumb("[OnMetaMysteryNodeCompletionCommand]: Response : " + JsonConvert.SerializeObject(result));
                }
                else
                {
                    VBLog.LeaveBreadcrumb("[OnMetaMysteryNodeCompletionCommand]: Response : HasException");
                }

				// A null response counts as a failed request. It is logged as such and passed on
				// with the failure flag true.
				IMetaSpinResultVO resultVO = result == null ? null : result as MetaMysterySpinResultVO;

                OnCallback(resultVO, result == null, false);
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[OnMetaMysteryNodeCompletionCommand]: OnCallbackPvt: Error", e));
            }
        }
    }
}
