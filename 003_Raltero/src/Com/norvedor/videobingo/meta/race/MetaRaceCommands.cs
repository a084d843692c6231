/*
 * Commands that drive the race metagame against the server, sharing state through the
 * MetaRaceModel singleton. ShowMetaRaceCommand fires InitMetaGameSignal. MetagameRace routes that
 * signal to InitMetaRaceCommand, which copies the race engine config into the model, and
 * ShowMetaRaceCommand then requests minigame data. On a spin result, MetaRaceSpinResultCommand
 * copies the server's session state into the model. Once any first-time popup has closed, it
 * dispatches node status and ProcessResultSignal. OnMetaRaceNodeCompletionCommand and
 * SaveMetaRaceDataCommand each build a MetaRaceMiniGameRoot request and pass the reply to the
 * inherited OnCallback, with the failure flag set when the reply is null.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using System;
using com.norvedor.videobingo.meta.game;
using UnityEngine.Serialization;
using Newtonsoft.Json.Linq;
using Zenject;

namespace com.norvedor.videobingo.meta.race
{
    /// <summary>
    /// Adds the race engine section to whatever config extraction the base command performs.
    /// </summary>
    public class InitMetaRaceCommand : InitMetaGameCommand
    {
        [Inject] protected IVBNetworkService networkService;

        [Inject]
        public MetaRaceModel model
        {
            get;
            set;
        }

        public override void Execute()
        {
            base.Execute();
        }

        /// <summary>
        /// Later level lookups in MetaRaceModel, such as GetLevelInfo, search engineConfig.levels,
        /// so they depend on this having run first.
        /// </summary>
        protected override void ExtractConfigData()
        {
            base.ExtractConfigData();

            var config = networkService
                .GetVBConfig<VbEngineConfig<VBMetaGameEngine, VBClientConfig>>();
            var engineData = config.GetMiniGameEngine<MetaRaceGameEngine>();
            
            model.engineConfig = (MetaRaceGameEngine) engineData;
            
            // The JSON string exists only for the warning log; serializing does not change the
            // model.
            string jsonString = JsonConvert.SerializeObject(model.engineConfig);
            Debug.LogWarning($" InitMetaRaceCommand  (metaModel) :\n{jsonString}");
        }
    }
    ///   <ProcessMetaRace>
    public class MetaRaceSpinResultCommand : MetaGameSpinResultCommand
    {
       /// <summary>
       /// Applies a spin result to MetaRaceModel, then retains the command and hands off to
       /// ProcessMetagame.
       /// </summary>
       [Inject]
        public NodeStatus nodeStatus { get; set; }
        
        [Inject]
        public MetaRaceModel raceModel { get; set; }

        [Inject]
        public ProcessResultSignal processResult { get; set; }
        
        [Inject]
        public OnMetaFTUEPopupClosed onFTUEPopupClosed { get; set; }

        public override void Execute()
        {
            base.Execute();
            try
            {

                // If resultVO is not a MetaRaceSpinResultVO, the as cast yields null and the next
                // dereference throws. The catch below logs it, the command is never retained and
                // no ProcessResultSignal goes out.
                MetaRaceSpinResultVO metaRaceResult = resultVO as MetaRaceSpinResultVO;
                VBLog.LeaveBreadcrumb($"[MetaRaceSpinResultCommand]: spinResultVO: {JsonConvert.SerializeObject(resultVO)}");
                raceModel.resultVO = metaRaceResult;
                // CurrentLevel and IsMetaGameComplete write through to the shared IMetaGameModel
                // rather than to fields of MetaRaceModel.
                raceModel.CurrentLevel = metaRaceResult.GetCurrentLevel();
                raceModel.IsMetaGameComplete = metaRaceResult.metaGameWins.metaGameCompletionTriggered;
                MetaRaceMiniGameSpinParams spinResult = metaRaceResult.newSessionState.GetMiniGameSpinParams<MetaRaceMiniGameSpinParams>() as MetaRaceMiniGameSpinParams; 
                raceModel.winnerInfoMap = spinResult.winnerInfo;
                raceModel.trackInfoMap = spinResult.trackInfo;
                raceModel.coinInfo = spinResult.coinInfo;
                raceModel.AwardPayouts = spinResult.GetAwardInfo();
                raceModel.currentLevelInfo = spinResult.currentLevel;
                // A selectedCharID that does not parse leaves 0, so "3" becomes 3 while null or ""
                // becomes 0.
                int.TryParse(spinResult.selectedCharID, out var selectedCharIdInt);
                raceModel.selectedCharId = selectedCharIdInt;
                VBLog.LeaveBreadcrumb($"MetaRaceSpinResultCommand :   RaceModel = \n{JsonConvert.SerializeObject(raceModel)}");

                // For a player new to the metagame, processing waits for the first-time popup to
                // close; otherwise it starts at once.
                if (playerModel.IsUserNewToMetagame == true)
                {
                    onFTUEPopupClosed.AddListener(OnMetaFTUEPopupClosed);
                    Retain();
                }
                else
                {
                    Retain();
                    ProcessMetagame();
                }
            }
            catch(Exception e)
            {
                VBLog.LogHandledException(new LogException("[MetaRaceSpinResultCommand]: DispatchResult: Error: ", e));
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Removing the listener here means the handler runs once per command, even if the popup
        /// closes again later.
        /// </summary>
        private void OnMetaFTUEPopupClosed()
        {
            Retain();
            onFTUEPopupClosed.RemoveListener(OnMetaFTUEPopupClosed);
            ProcessMetagame();
        }

        /// <summary>
        /// Reads the spin params again from the stored resultVO rather than from a local, because
        /// this can run after the popup closes, well after Execute has returned.
        /// </summary>
        private void ProcessMetagame()
        {
            MetaRaceMiniGameSpinParams spinResult = raceModel.resultVO.newSessionState.GetMiniGameSpinParams<MetaRaceMiniGameSpinParams>() as MetaRaceMiniGameSpinParams;
            
            if (spinResult != null && spinResult.levelStatus != null)
            {
                // Node status is dispatched only when the server sent a level status.
                nodeStatus.Dispatch(spinResult.levelStatus, false);
            }
            // LeanTween with a delay of 0 runs the callback on a later update instead of inline.
            // As a result, ProcessResultSignal and the Release that pairs with the retain happen
            // outside the current call stack.
            LeanTween.delayedCall(0, () =>
            {
                processResult.Dispatch();
                Release();
            });
        }

    }
    
    /// <summary>
    /// Bound to both RaceLevelCompletionSignal and RaceCharSelectedSignal, whose bool and int
    /// payloads arrive here as isNodeComplete and selectedCharId.
    /// </summary>
    public class OnMetaRaceNodeCompletionCommand : OnMetaProgressNodeComplete
    {
        [Inject]
        public INodeProgressionModel progressionModel { get; set; }
        
        [Inject]
        public VbSendAnalytics vbSendAnalytics { get; set; }

        [Inject]
        public bool isNodeComplete { get; set; }

        [Inject]
        public int selectedCharId { get; set; }

        [Inject]
        public MetaRaceModel raceModel { get; set; }

        public override void Execute()
        {
            metaGameObjectRefs.GetBackToBingoBtn().interactable = false;
            enableUIInteraction.Dispatch(false);
            
            // Starts from a fresh session state and fills only the spin params this request
            // carries: the completion flag, the character id as a string, and save data for the
            // current level.
            MetaRaceMiniGameRoot rootJson = new MetaRaceMiniGameRoot();
            rootJson.rootObject = new MetaRaceSessionState();
            
            MetaRaceMiniGameSpinParams miniGameCustomParams = rootJson.rootObject.GetMiniGameSpinParams<MetaRaceMiniGameSpinParams>() as MetaRaceMiniGameSpinParams;
            miniGameCustomParams.currentNodeComplete = isNodeComplete;
            miniGameCustomParams.selectedCharID = selectedCharId.ToString();
            miniGameCustomParams.saveData = new MetaRaceSaveData(raceModel.CurrentLevel, isNodeComplete);
            // The milestone check is dispatched only when the node is complete, as read back from
            // the save data just built.
            if (miniGameCustomParams.saveData.isNodeComplete)
            {
                checkMileStoneCompleteSignal.Dispatch(false);
            }
            ProcessNodeComplete<MetaRaceMiniGameRoot, MetaRaceSpinResultVO, MetaRaceMiniGameSpinParams>(rootJson, OnCallbackPvt, isNodeComplete);
            // Retained after the request is issued so the command is still alive when the reply
            // reaches OnCallbackPvt.
            Retain();
        }

        /// <summary>
        /// A null result counts as failure: it is logged as an exception breadcrumb and forwarded
        /// with the error flag true. Anything thrown here is logged and swallowed.
        /// </summary>
        void OnCallbackPvt(MetaRaceSpinResultVO result)
        {
            try
            {
                if ((result as MetaRaceSpinResultVO) != null)
                {
                    VBLog.LeaveBreadcrumb($"[OnMetaRaceNodeCompletionCommand]: OnCallbackPvt: Result: {JsonConvert.SerializeObject(result as MetaRaceSpinResultVO)}");
                }
                else
                {
                    VBLog.LeaveBreadcrumb($"[OnMetaRaceNodeCompletionCommand]: OnCallbackPvt: HasException");
                }

                IMetaSpinResultVO resultVo = result == null ? null : (result as MetaRaceSpinResultVO);
                OnCallback(resultVo, result == null);
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[OnMetaRaceNodeCompletionCommand]: OnCallbackPvt: Error", e));
            }
        }
    }

    /// <summary>
    /// Sends the race save request; the reply goes through OnSaveCallback to the inherited
    /// OnCallback.
    /// </summary>
    public class SaveMetaRaceDataCommand : MetaGameSaveProgressCommand
    {
        [Inject]
        public MetaRaceModel metaModel { get; set; }
        
        public override void Execute()
        {
            base.Execute();
            MetaRaceMiniGameRoot rootJson = new MetaRaceMiniGameRoot();
            rootJson.rootObject = new MetaRaceSessionState();
            
            // While the metagame is incomplete, the save carries no node completion:
            // currentNodeComplete is false and saveData is null. Once the metagame is complete,
            // the default spin params of a new session state are sent unchanged.
            if (metaModel.IsMetaGameComplete == false)
            {
                MetaRaceMiniGameSpinParams miniGameCustomParams = rootJson.GetMesmoSessionState().GetMiniGameSpinParams<MetaRaceMiniGameSpinParams>() as MetaRaceMiniGameSpinParams;
                miniGameCustomParams.currentNodeComplete = false;
                miniGameCustomParams.saveData = null;
            }

            SendSaveData<MetaRaceMiniGameRoot, MetaRaceSpinResultVO, MetaRaceMiniGameSpinParams>(rootJson, OnSaveCallback);
            VBLog.LeaveBreadcrumb($"SaveMetaRaceDataCommand:  \n{JsonConvert.SerializeObject(rootJson)}");
        }
        
        protected void OnSaveCallback(MetaRaceSpinResultVO result)
        {
            IMetaSpinResultVO resultVo = result == null ? null : (result as MetaRaceSpinResultVO);
            OnCallback(resultVo, result == null);
        }
    }
    
    ///   </ProcessMetaRace>
    
    /// <StartMetaRace>
    public class ShowMetaRaceCommand : ShowMetaGameCommand
    {
        /// <summary>
        /// MetagameRace binds InitMetaGameSignal to InitMetaRaceCommand, so dispatching it before
        /// the request is what loads the engine config into the model.
        /// </summary>
        [Inject] public InitMetaGameSignal initMetaGameSignal { get; set; }
        public override void Execute()
        {
            base.Execute();
            
            initMetaGameSignal.Dispatch();
            MetaRaceMiniGameRoot rootJson = new MetaRaceMiniGameRoot();
            rootJson.rootObject = new MetaRaceSessionState(); 
            GetMiniGameData<MetaRaceMiniGameRoot, MetaRaceSpinResultVO, MetaRaceMiniGameSpinParams>(rootJson, OnCallback);
        }

        /// <summary>
        /// A null result leaves a failure breadcrumb and is passed on with the error flag true.
        /// </summary>
        protected void OnCallback(MetaRaceSpinResultVO result)
        {
            if (result != null)
            {
                VBLog.LeaveBreadcrumb($"[ShowMetaRaceCommand] : \n{JsonConvert.SerializeObject(result)}");
            }
            else
            {
                VBLog.LeaveBreadcrumb("MiniGameMove Failed!!!");
            }

            OnMiniGameCallback(result, result == null);
        }
    }
    /// </StartMetaRace>

    public class UpdateMetaRaceSessionStateCommand : UpdateMetaGameSessionStateCommand
    {
        /// <summary>
        /// Asks for the initial race session state and retains the command until the reply arrives
        /// at OnCallback.
        /// </summary>
        public override void Execute()
        {
            avc.GetInitialState<MetaRaceSessionState>(OnCallback);
            VBLog.LeaveBreadcrumb($" UpdateMetaRaceSessionStateCommand ");
            Retain();
        }

        /// <summary>
        /// A null state is forwarded with the error flag true and null data.
        /// </summary>
        private void OnCallback(MetaRaceSessionState result)
        {
            VBLog.LeaveBreadcrumb($"UpdateMetaRaceSessionStateCommand : \n{JsonConvert.SerializeObject(result)} ");
            OnSessionDataReceived(result == null, result);
        }
    }
}
