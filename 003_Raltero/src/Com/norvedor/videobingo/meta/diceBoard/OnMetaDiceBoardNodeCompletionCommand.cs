/*
 * Sends a dice-board progress request to the server, either for a dice tap or for completing the
 * current node, and handles the reply. Execute locks the back and help buttons and UI interaction,
 * fills spin parameters and save data from MetaDiceBoardModel, sends the request and retains the
 * command. The reply goes through OnCallbackPvt to the base callback. DispatchResult then
 * publishes the result or returns to bingo on failure, re-enables the UI and releases the command.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Newtonsoft.Json;
using com.norvedor.videobingo.player;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class OnMetaDiceBoardNodeCompletionCommand: OnMetaProgressNodeComplete
    {
        

        private MetaDiceBoardModel diceBoardModel;

        /// <summary>
        /// Chooses the request kind: true for a dice tap, false for node completion.
        /// </summary>
        [Inject]
        public bool isDiceTap {get;set;}

        [Inject]
        public INodeProgressionModel progressionModel {get;set;}
        
        [Inject]
        public VbSendAnalytics vbSendAnalytics { get; set; }

        [Inject]
        public MetaGameObjectRefs metaGameObjectRefs { get; set; }
        
        public override void Execute () {
            // Locks input here; DispatchResult unlocks it on both success and failure.
            metaGameObjectRefs.GetBackToBingoBtn().interactable = false;
            metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
            enableUIInteraction.Dispatch(false);
            
            MetaDiceBoardMiniGameRoot request = new MetaDiceBoardMiniGameRoot ();
            request.rootObject = new MetaDiceBoardSessionState ();

            diceBoardModel = (metaGameModel as MetaDiceBoardModel);

            MetaDiceBoardMiniGameSpinParams spinParams = request.rootObject.GetMiniGameSpinParams<MetaDiceBoardMiniGameSpinParams>() as MetaDiceBoardMiniGameSpinParams;
            // For a dice tap, the request is marked as not completing the node and carries the
            // model's ack flag; isSubLevelComplete mirrors isDiceTap in either case.
            if(isDiceTap)
            {
                spinParams.currentNodeComplete = false;
                spinParams.isAck = diceBoardModel.isAckCall;
            }
            spinParams.isSubLevelComplete = isDiceTap;
            
            spinParams.doSaveData = true;
            
            if (spinParams.saveData == null)
                spinParams.saveData = new MetaDiceBoardSaveData();
                
            spinParams.saveData.isDiceTap = isDiceTap;
            spinParams.saveData.levelId = diceBoardModel.currentLevel;
            // Node completion sends zeroed counters, while a dice tap reports the model's running
            // counters.
            if(!isDiceTap)
            {
                spinParams.saveData.diceTapsPerLevel = 0;
                spinParams.saveData.positionsMovedPerLevel = 0;
                spinParams.saveData.boardCoinsWonPerLevel = 0;
                spinParams.saveData.candysWonPerLevel.Clear();
            }
            else
            {
                spinParams.saveData.diceTapsPerLevel = diceBoardModel.diceTapsPerLevel;
                spinParams.saveData.positionsMovedPerLevel = diceBoardModel.positionsMovedPerLevel;
                spinParams.saveData.boardCoinsWonPerLevel = diceBoardModel.boardCoinsWonPerLevel;
                // Assigns the model's dictionary instance itself, so ResetOnNodeComplete in
                // DispatchResult clears this same dictionary.
                spinParams.saveData.candysWonPerLevel = diceBoardModel.candysWonPerLevel;
            }
            
            if(!spinParams.saveData.isDiceTap)
            {
                checkMileStoneCompleteSignal.Dispatch(false);
            }

            // Node completion uses the overload with E_MetaGameOptions.Click; the last argument is
            // true only for node completion.
            if(isDiceTap)
                ProcessNodeComplete<MetaDiceBoardMiniGameRoot,MetaDiceBoardSpinResultVO,MetaDiceBoardMiniGameSpinParams>(request,OnCallbackPvt,!isDiceTap);
            else
                ProcessNodeComplete<MetaDiceBoardMiniGameRoot,MetaDiceBoardSpinResultVO,MetaDiceBoardMiniGameSpinParams>(request,E_MetaGameOptions.Click,OnCallbackPvt,!isDiceTap);
            
            // Keeps the command alive for the reply; the Release in DispatchResult's finally
            // balances this call.
            Retain();
            Debug.LogError("OnMetaDiceBoardNodeCompletionCommand : (request) : \n" + JsonConvert.SerializeObject(request));
        }

        void OnCallbackPvt(MetaDiceBoardSpinResultVO result)
        {
            try
            {
                // A null result is treated as a failed call and passed on with hasException set to
                // true.
                if(result!=null)
                {
                    VBLog.LeaveBreadcrumb("[OnMetaDiceBoardNodeCompletionCommand]: OnCallbackPvt: Result: " + JsonConvert.SerializeObject(result));
                }
                else
                {
                    VBLog.LeaveBreadcrumb("[OnMetaDiceBoardNodeCompletionCommand]: OnCallbackPvt: HasException");
                }
                IMetaSpinResultVO castedResult = result;
                OnCallback(castedResult,result == null,false);
            }
            catch (System.Exception ex)
            {
                // Errors in handling the reply are logged rather than propagated.
                VBLog.LogHandledException(new LogException("[OnMetaDiceBoardNodeCompletionCommand]: OnCallbackPvt: Error : ", ex));
            }
        }

        protected override IEnumerator DispatchResult(IMetaSpinResultVO result, bool hasException, bool checkForIntroMilestone = true)
        {
            // yield here so that the E_MetaGameCommandState.invoked state has time to be set before releasing the command
            yield return new WaitForEndOfFrame();
            try
            {
                // On success, the per-level counters are reset before the result is dispatched.
                // The collectible target is then set for the level the result reports, and an
                // unknown level gives 0.
                if(!hasException)
                {
                    VBLog.LeaveBreadcrumb("[OnMetaDiceBoardNodeCompletionCommand]: DispatchResult");
                    metaGameModel.ResetOnNodeComplete();
                    diceBoardModel.awardTokenBalance = result.GetTokenBalance();
                    onMetaSpinResult.Dispatch(result);
                    collectionsModel.maxRequired = metaGameModel.GetCollectiblesRequiredForLevel(result.GetCurrentLevel());
                }
                else
                {
                    // On failure, the error is logged and the back-to-bingo signal is sent instead
                    // of a result.
                    VBLog.LogHandledException(new System.Exception("[OnMetaDiceBoardNodeCompletionCommand]: DispatchResult: HasException"));
                    onBackToBingo.Dispatch();
                }
                metaGameObjectRefs.GetBackToBingoBtn().interactable = true;
                metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
                enableUIInteraction.Dispatch(true);
            }
            catch(System.Exception ex)
            {
                VBLog.LogHandledException(new LogException("[OnMetaDiceBoardNodeCompletionCommand]: DispatchResult: Error", ex));
            }
            finally
            {
                // Runs even if dispatching throws, so the retained command is always released.
                Release();
            }
        }


        
    }
}
