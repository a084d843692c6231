/*
 * Saves dice-board progress to the server. After the base command runs, a back-to-bingo click
 * sends an empty session state with E_MetaGameOptions.Click. Otherwise the request carries the
 * model's level and per-level counters, or null save data once the metagame is complete. Both
 * replies go to OnSaveCallback, which treats a null result as a failure.
 */
using com.norvedor.videobingo.player;
using Newtonsoft.Json;
using UnityEngine;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class SaveMetaDiceBoardDataCommand: MetaGameSaveProgressCommand
    {
        const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.SaveMetaDiceBoardDataCommand";

        public override void Execute()
        {
            base.Execute();
            
            if(IsBackToBingoClicked)
            {
                // The back-to-bingo path sets no spin parameters; apart from that, only the Click
                // option differs from the plain save.
                MetaDiceBoardMiniGameRoot interimBackToBingoSaveRequest = new MetaDiceBoardMiniGameRoot();
                interimBackToBingoSaveRequest.rootObject = new MetaDiceBoardSessionState();
                
                SendSaveData<MetaDiceBoardMiniGameRoot,MetaDiceBoardSpinResultVO,MetaDiceBoardMiniGameSpinParams>(interimBackToBingoSaveRequest,E_MetaGameOptions.Click, OnSaveCallback);
                Debug.LogWarning("SaveMetaDiceBoardDataCommand  :: CLICK  :: (request): \n" + JsonConvert.SerializeObject(interimBackToBingoSaveRequest));
            }
            else
            {
                MetaDiceBoardMiniGameRoot saveRequest = new MetaDiceBoardMiniGameRoot();
                saveRequest.rootObject = new MetaDiceBoardSessionState();
                var model = metagameModel as MetaDiceBoardModel;
                // While the metagame is incomplete, save data holds the current level and the
                // running counters, and neither flag marks a node or sub-level as complete.
                if (!model.isMetaGameComplete)
                {
                    var saveSpinParams = saveRequest.GetMesmoSessionState().GetMiniGameSpinParams<MetaDiceBoardMiniGameSpinParams>() as MetaDiceBoardMiniGameSpinParams;
                    saveSpinParams.currentNodeComplete = false;
                    saveSpinParams.isSubLevelComplete = false;
                    
                    saveSpinParams.doSaveData = true;
                    
                    // Save data is created only if the spin params do not already have one.
                    if (saveSpinParams.saveData == null)
                        saveSpinParams.saveData = new MetaDiceBoardSaveData();
                        
                    saveSpinParams.saveData.levelId = model.currentLevel;
                    saveSpinParams.saveData.diceTapsPerLevel = model.diceTapsPerLevel;
                    saveSpinParams.saveData.positionsMovedPerLevel = model.positionsMovedPerLevel;
                    saveSpinParams.saveData.boardCoinsWonPerLevel = model.boardCoinsWonPerLevel;
                    // Shares the model's dictionary instance rather than copying it.
                    saveSpinParams.saveData.candysWonPerLevel = model.candysWonPerLevel;
                }
                else
                {
                    var saveSpinParams = saveRequest.GetMesmoSessionState().GetMiniGameSpinParams<MetaDiceBoardMiniGameSpinParams>() as MetaDiceBoardMiniGameSpinParams;
                    saveSpinParams.currentNodeComplete = false;
                    saveSpinParams.isSubLevelComplete = false;
                    
                    saveSpinParams.doSaveData = true;
                    
                    // A completed metagame sends doSaveData as true with no save data.
                    saveSpinParams.saveData = null;
                }
                
                SendSaveData<MetaDiceBoardMiniGameRoot,MetaDiceBoardSpinResultVO,MetaDiceBoardMiniGameSpinParams>(saveRequest, OnSaveCallback);
                Debug.LogWarning("SaveMetaDiceBoardDataCommand  :: SAVE  :: (request): \n" + JsonConvert.SerializeObject(saveRequest));
            }
            
               
        }
        
        protected void OnSaveCallback(MetaDiceBoardSpinResultVO result)
        {
            // Forwards to the base callback; a null result sets hasException.
            IMetaSpinResultVO castedResult = result;

            OnCallback(castedResult, result == null);
        }
    }
}
