/*
 * Fetches the initial metagame session state from the network service and spreads it over the
 * game, metagame, collections, node-progression and player models. Execute requests the state and
 * retains the command. The callback runs DispatchResult as a coroutine one frame later. That
 * coroutine configures the metagame button, node statuses, collectibles, free-round settings and
 * sounds, then hides the loading screen. It always releases the command and removes its coroutine
 * manager at the end, even after an error.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Zenject;
using com.norvedor.videobingo.loader;

namespace com.norvedor.videobingo.meta
{
    public class UpdateMetaGameSessionStateCommand : VBCommand
    {
        [Inject] public CommonGameObjectRefs commonGameObjectRefs { get; set; }
        [Inject] private IContainerManager containerManager;
        [Inject] public CollectionsModel collectionsModel { get; set; }
        [Inject] public HideLoadingScreenSignal hideLoadingScreen { get; set; }
        [Inject] public UpdateCollectible updateCollectibleSignal { get; set; }
        [Inject] public PlayerModel playerModel { get; set; }
        [Inject] public ConfigModel configModel { get; set; }
        [Inject] public SetTokenBalanceSignal setTokenBalanceSignal { get; set; }
        [Inject] public UpdateMetagameButtonOption metagameBtnOption { get; set; }
        [Inject] public IMetaGameModel metagameModel { get; set; }
        [Inject] public GameModel gameModel { get; set; }
        [Inject] public NodeStatus nodeStatus { get; set; }
        [Inject] public INodeProgressionModel nodeProgressionModel { get; set; }
        [Inject] protected IVBNetworkService avc;
        [Inject] private IVideoBingoLoader videoBingoLoader;

        /// <summary>
        /// Names the coroutine manager this command starts and later removes.
        /// </summary>
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.UpdateMetaGameSessionStateCommand";

        public override void Execute()
        {
            base.Execute();

            // Retain keeps the command alive after Execute returns. The matching Release happens
            // at the end of DispatchResult, once the asynchronous reply has been handled.
            avc.GetInitialState<MetagameSessionState>(OnCallback);

            Retain();
        }
        
        private void OnCallback(MetagameSessionState result)
        {
            // This path always reports no exception, so the model updates below are always
            // attempted.
            var hasException = false;
            OnSessionDataReceived(hasException, result);
        }

        protected void OnSessionDataReceived(bool hasException, IMesmoSessionState sessionState)
        {
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, DispatchResult(hasException, sessionState));
        }

        private IEnumerator DispatchResult(bool hasException, IMesmoSessionState sessionState)
        {
            // Waits one frame, so the model updates run from the coroutine instead of
            // synchronously inside the network callback.
            yield return null;

            if (!hasException)
            {
                try
                {
                    var config = avc.GetVBConfig<IVbEngineConfig>();
                    var clientData = config.GetMiniGameEngine<VBMetaGameEngine>().GetMetagameClientData();
                    // Falls back to the Normal button type unless the client data supplies a
                    // non-empty type name.
                    var defaultOption = E_Metagame_Button_Options.Normal.ToString();

                    if (clientData != null)
                    {
                        gameModel.metagameClientData = clientData;
                        if (!string.IsNullOrEmpty(clientData.metagameButtonType))
                        {
                            defaultOption = clientData.metagameButtonType;
                        }
                    }
                    
                    gameModel.SetMetagameBtnType(defaultOption);
                    gameModel.gameVersion = sessionState.GetGameEngineVersion();
                    metagameBtnOption.Dispatch(gameModel.GetMetagameBtnType());
                    // The session state is given to the network service before the spin params are
                    // read and the signals are dispatched.
                    avc.SetSessionState(sessionState);

                    // The same object is accessed as IMesmoSessionState through SessionState. Any
                    // failure on these lines is caught below, which skips hiding the loading
                    // screen.
                    var metagameSessionState = sessionState as SessionState as IMesmoSessionState;
                    
                    VBLog.LeaveBreadcrumb("UpdateMetaGameSessionStateCommand : IMesmoSessionState  = " + JsonConvert.SerializeObject(metagameSessionState));

                    // Each GetMiniGameSpinParams call re-parses the raw mini-game JSON and returns
                    // a separate object.
                    gameModel.metagameType = metagameSessionState.GetMiniGameSpinParams<VBMiniGameSpinParams>().GetMiniGameEngine();
                    gameModel.tlcName = videoBingoLoader.GetTLCName();
                    metagameModel.isMetaGameComplete = metagameSessionState.GetMiniGameSpinParams<VBMiniGameSpinParams>().IsMetaGameComplete();

                    // In node-progression mode, SubNodeStatus is cleared first. It stays null when
                    // the spin params have no sub-level data, which makes NodeProgressionModel use
                    // its no-sub-node rules. The level status is then dispatched with the flag set
                    // to true.
                    if(gameModel.EnableNodeProgression())
                    {
                        collectionsModel.maxRequired = sessionState.GetCollectiblesRequired();
                        
                        var vbMgp = sessionState.GetMiniGameSpinParams<VBMiniGameSpinParams>() as VBMiniGameSpinParams;
                        nodeProgressionModel.SubNodeStatus = null;
                        if(vbMgp.subLevelstatus != null)
                            nodeProgressionModel.SubNodeStatus =  vbMgp.subLevelstatus;
                        nodeStatus.Dispatch(vbMgp.GetLevelStatus(), true);
                    }
                    else if(gameModel.GetMetagameBtnType() == E_Metagame_Button_Options.ProgressBar)
                    {
                        collectionsModel.maxRequired = sessionState.GetCollectiblesRequired();
                        var levelStatus = sessionState.GetMiniGameSpinParams<VBMiniGameSpinParams>().GetLevelStatus();
                        if(levelStatus != null && sessionState.GetMiniGameSpinParams<VBMiniGameSpinParams>().GetMiniGameEngine() == "TilePuzzleMiniGame")
                        {
                            levelStatus = UpdateTilePuzzleNodeStatus(levelStatus);
                            nodeStatus.Dispatch(levelStatus, true);
                        }
                    }
                    
                    // A null collectibles map is replaced by an empty one so listeners never
                    // receive null.
                    var collectibles = sessionState.GetCollectibles() != null ? sessionState.GetCollectibles():  new Dictionary<int, int>();
                    updateCollectibleSignal.Dispatch(collectibles);

                    playerModel.IsTLCFtueActive = sessionState.GetMiniGameSpinParams<VBMiniGameSpinParams>().IsTlcFTUEActive();
                    VBLog.LeaveBreadcrumb("IsTLCFtueActive: "+playerModel.IsTLCFtueActive);

                    SessionState ss = sessionState as SessionState;
                    gameModel.gamePlayCounter = ss.GamePlayCounter;
                    // A player counts as first-time when the server's game play counter is zero.
                    playerModel.IsFirstTimeUser = (gameModel.gamePlayCounter == 0);
                    playerModel.FreeRoundBet = config.GetClientConfig().GetFreeRoundBetAmount();
                    playerModel.IsFreeRoundEnabled = sessionState.IsFreeRoundEnabled();
                    // The bet index is looked up only when a free round is active; otherwise
                    // FreeRoundBetIndex keeps its previous value.
                    if(playerModel.IsFreeRoundEnabled)
                        playerModel.FreeRoundBetIndex = configModel.GetBetIndexForAmount(playerModel.FreeRoundBet);

                    playerModel.IsSessionInited = true;

                    InitializeSounds();

                    // Reached only if every step above succeeded; an exception leaves the loading
                    // screen as it is.
                    hideLoadingScreen.Dispatch();
                }
                catch (System.Exception e)
                {
                    // The user id is put into the logged message so the failure can be tied to a
                    // player.
                    VBLog.LogHandledException(new LogException( "[" + containerManager.UserId + "]: [UpdateMetaGameSessionStateCommand]: error", e));
                }
            }

            // Runs whether or not the block above threw, balancing the Retain in Execute.
            Release();

            CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
        }
        
        public void InitializeSounds()
        {           
            commonGameObjectRefs.GetAudioController().PauseSound(false);
            commonGameObjectRefs.GetAudioController().PauseVocals(false);
            commonGameObjectRefs.GetAudioController().PlayAmbientMusic();
        }

        /// <summary>
        /// Builds a new map and leaves the input unchanged. An exact, case-sensitive "UNLOCKED"
        /// becomes "LOCKED". Example: {1:"COMPLETED", 2:"UNLOCKED", 3:"LOCKED"} becomes
        /// {1:"COMPLETED", 2:"LOCKED", 3:"LOCKED"}.
        /// </summary>
        private SortedDictionary<int, string> UpdateTilePuzzleNodeStatus(SortedDictionary<int, string> levelStatus)
        {
            var sortedDict = new SortedDictionary<int, string>();
            foreach (var item in levelStatus)
            {
                var updatedStatus =  item.Value == "UNLOCKED" ? "LOCKED" : item.Value;
                sortedDict.Add(item.Key, updatedStatus);
            }

            return sortedDict;
        }
    }
}
