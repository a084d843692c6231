/*
 * Installs the dependency bindings for a tile-puzzle collection metagame and holds the commands
 * that drive it. MetagameCollection_1 registers model singletons, shared signal instances,
 * signal-to-command routes and view-mediator pairs, and UnbindInjections removes the signal
 * bindings again. InitMetagameCollection1Command builds one PuzzleData per puzzle and one
 * MapLocationData per map location, then attaches server config only when the collection engine id
 * matches. MetagameCollection1SpinResultCommand copies each spin result into the shared
 * MetagameCollection1Model, optionally waits on FTUE, reward and milestone popups, and then
 * dispatches ShowMetagameCollection1, which DisplayMetaTilePuzzleCommand turns into map and puzzle
 * panel updates. Puzzle and location lists are indexed by id, while server level keys are
 * one-based.
 */
using com.norvedor.videobingo.meta;
using com.norvedor.videobingo.zenjectwrapper.commands;
using com.norvedor.videobingo.zenject;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Zenject;
using com.norvedor.videobingo.meta.collection1.model;
using com.norvedor.videobingo.meta.collection1.signals;
using static com.norvedor.videobingo.meta.MetagameModel;
using com.norvedor.videobingo.models;
using com.norvedor.videobingo.engine.minigames.nodecompletion.collection1;

namespace com.norvedor.videobingo.meta.collection1
{
    /// <summary>
    /// Binds everything for this collection into the container it is given, and keeps that
    /// container so UnbindInjections can remove the same signal types later.
    /// </summary>
    public class MetagameCollection_1 : MetaGameBinder
    {
        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;
        [Inject]
        IVBNetworkService networkService;

        private DiContainer container;

        public override void InstallBindings(DiContainer container)
        {
            // Stored before any helper runs, because all four helpers bind through this field
            // rather than through the parameter.
            this.container = container;
            base.InstallBindings(container);
            BindSharedSignals();
            InitSingletons();
            InitSignals();
            InitCommands();
        }

        public override bool EnableCollections() => true;

        public override void InitSpinService()
        {
            base.InitSpinService();

            // Reads the typed engine config only to write the collection mini-game engine into a
            // breadcrumb; nothing here keeps it.
            IVbEngineConfig engineConfig = networkService.GetVBConfig<VbEngineConfig<VBMetaGameEngine, VBClientConfig>>();
            VBLog.LeaveBreadcrumb("[Minigame InitSpinService]: ConfigData : " + engineConfig.GetMiniGameEngine<VBCollectionMiniGameEngine>());
        }

        private void InitSingletons()
        {
            // BindInterfacesAndSelfTo lets the one model instance be injected both by its concrete
            // type, as the commands below do, and through its interfaces.
            container.BindInterfacesAndSelfTo<MetagameCollection1Model>().AsSingle();
            container.Bind<MetagameCollectionAssets>().AsSingle();
        }

        private void InitSignals()
        {
            // Each signal is bound as a single shared instance, so a listener added in one command
            // hears dispatches from any other class that injects the same type.
            container.Bind<PuzzlePieceHighlight>().AsSingle();
            container.Bind<PuzzleInit>().AsSingle();
            container.Bind<RestorePuzzleState>().AsSingle();

            container.Bind<ShowProgressionPanel>().AsSingle();
            container.Bind<ShowPuzzlePanel>().AsSingle();
            container.Bind<MapUpdate>().AsSingle();
            container.Bind<PuzzlePieceResponsive>().AsSingle();
            container.Bind<PuzzlePieceGrayed>().AsSingle();
            container.Bind<SwapPieces>().AsSingle();
            container.Bind<SwapAnimComplete>().AsSingle();
            container.Bind<ProgressionPanelResponsiveness>().AsSingle();
            container.Bind<PuzzlePanelResponsiveness>().AsSingle();

            container.Bind<ShowTooltip>().AsSingle();

            container.Bind<ShowPuzzleRewardPanel>().AsSingle();
            container.Bind<PuzzleRewardPanelClosed>().AsSingle();

            container.Bind<MetagameInitialized>().AsSingle();
        }

        private void BindSharedSignals()
        {
            // Routes shared meta signals to this collection's commands; a third type argument
            // matches the value the signal carries, as with int for MapLocationClicked, which
            // DisplayMetaTilePuzzleCommand dispatches with a puzzle id.
            container.BindSignalToCommand<InitMetaGameSignal, InitMetagameCollection1Command>();
            container.BindSignalToCommand<ShowMetaGame, ShowMetagameCollection1Command>();

            container.BindSignalToCommand<OnMetaSpinResult, MetagameCollection1SpinResultCommand, IMetaSpinResultVO>();
            container.BindSignalToCommand<UpdateMetaGameSessionState, UpdateMetaCollectionSessionStateCommand>();
            container.BindSignalToCommand<MetaNodeCompletionSignal, OnMetaNodeCompletionCommand>();
            container.BindSignalToCommand<SaveMetaGameDataSignal, SaveMetagameDataCommand, bool>();
        }

        private void InitCommands()
        {
            // ShowMetagameCollection1 is what the spin-result command dispatches at the end of its
            // popup chain, so a processed spin lands in DisplayMetaTilePuzzleCommand.
            container.BindSignalToCommand<ShowMetagameCollection1, DisplayMetaTilePuzzleCommand>();
            container.BindSignalToCommand<PuzzleComplete, PuzzleCompleteCommand>();
            container.BindSignalToCommand<MapLocationClicked, ShowPuzzlePanelCommand, int>();
            container.BindSignalToCommand<PuzzlePieceClicked, PuzzlePcClickCommand, int>();
            container.BindSignalToCommand<PuzzlePanelClosed, PuzzlePanelClosedCommand>();
        }

        public override void InstallViewMediatorBindings(ViewMediatorBinder viewMediatorBinder)
        {
            viewMediatorBinder.BindViewMediator<MetagameCollection_1View, MetagameCollection_1Mediator>();
            viewMediatorBinder.BindViewMediator<PuzzleView, PuzzleMediator>();
            viewMediatorBinder.BindViewMediator<PuzzlePieceView, PuzzlePieceMediator>();
            viewMediatorBinder.BindViewMediator<ProgressionMapView, ProgressionMapMediator>();
            viewMediatorBinder.BindViewMediator<MapLocationGroupView, MapLocationGroupMediator>();
            viewMediatorBinder.BindViewMediator<MapLocationView, MapLocationMediator>();
            viewMediatorBinder.BindViewMediator<TooltipView, TooltipMediator>();
            viewMediatorBinder.BindViewMediator<PanelPuzzleRewardView, PanelPuzzleRewardMediator>();
        }

        public override int GetFTUEInfoCount()
        {
            return 4;
        }

        public override NodeProgressionScreenInfo GetProgressionScreenInfo()
        {
            return new NodeProgressionScreenInfo(
                9, //total nodes
                2
            );
        }

        /// <summary>
        /// Removes every signal type bound in InitSignals and every signal type routed in
        /// InitCommands; the model singletons and the shared signals of BindSharedSignals are not
        /// listed here.
        /// </summary>
        public override void UnbindInjections()
        {
            container.Unbind<PuzzlePieceClicked>();
            container.Unbind<PuzzlePieceHighlight>();
            container.Unbind<PuzzleInit>();
            container.Unbind<RestorePuzzleState>();

            container.Unbind<ShowMetagameCollection1>();
            container.Unbind<ShowProgressionPanel>();
            container.Unbind<ShowPuzzlePanel>();
            container.Unbind<MapUpdate>();
            container.Unbind<MapLocationClicked>();
            container.Unbind<PuzzleComplete>();
            container.Unbind<PuzzlePieceResponsive>();
            container.Unbind<PuzzlePieceGrayed>();
            container.Unbind<SwapPieces>();
            container.Unbind<SwapAnimComplete>();
            container.Unbind<ProgressionPanelResponsiveness>();
            container.Unbind<PuzzlePanelResponsiveness>();
            container.Unbind<PuzzlePanelClosed>();

            container.Unbind<ShowTooltip>();

            container.Unbind<ShowPuzzleRewardPanel>();
            container.Unbind<PuzzleRewardPanelClosed>();

            container.Unbind<MetagameInitialized>();

            base.UnbindInjections();
        }

    }

    /// <summary>
    /// Chooses among three displays from two model flags: without init data the map is shown and
    /// the progression panel gets false; with init data before initDone the map opens and the
    /// in-progress puzzle is opened after 0.5 s; once initDone is set, UpdateAndShowMap refreshes
    /// the map.
    /// </summary>
    public class DisplayMetaTilePuzzleCommand : VBCommand
    {
        [Inject]
        CommonGameObjectRefs commonGameObjectRefs;

        [Inject]
        public ShowProgressionPanel showProgression { get; set; }

        [Inject]
        public ShowPuzzlePanel showPuzzle { get; set; }

        [Inject]
        public MapUpdate mapUpdate { get; set; }

        [Inject]
        public MetagameCollection1Model metaModel { get; set; }

        [Inject]
        public MapLocationClicked mapLocClicked { get; set; }

        [Inject]
        public ProgressionPanelResponsiveness progResponsive { get; set; }

        public override void Execute()
        {
            base.Execute();
            if (metaModel.isInitDataReceived)
            {
                if (metaModel.initDone)
                {
                    // The completion fanfare plays on every run of this command while
                    // metagameComplete is true, not only the first.
                    if (metaModel.metagameComplete)
                    {
                        UnityEngine.Debug.LogError("VBTESTLOGGGGG MetagameCompleteeeeeeeeeeeee");
                        commonGameObjectRefs.GetAudioController().PlaySound("MUSIC_Collection_Completion_Fanfare", false);
                    }

                    UpdateAndShowMap();
                    return;
                }

                mapUpdate.Dispatch();
                showPuzzle.Dispatch(isShown: false, isAnimated: true);//closing puzzle

                showProgression.Dispatch(isShown: true, isAnimated: false);//opening map
                // Only an InProgress puzzle is opened automatically here; an Unlocked one waits
                // for the player.
                int currPuzz = GetPuzzleInProgressId();
                if (currPuzz > -1)
                {
                    // Retain is paired with the Release inside the delayed callback, so the
                    // command is held until MapLocationClicked has been dispatched with the
                    // captured id.
                    Retain();
                    LeanTween.delayedCall(0.5f, () =>
                    {
                        mapLocClicked.Dispatch(currPuzz);
                        Release();
                    });
                };
            }
            else
            {
                showPuzzle.Dispatch(isShown: false, isAnimated: true);//closing puzzle
                showProgression.Dispatch(isShown: true, isAnimated: false);//opening map
                // This branch runs when InitConfig did not find the expected engine id and so did
                // not set isInitDataReceived; the map still opens but
                // ProgressionPanelResponsiveness receives false.
                progResponsive.Dispatch(false);
                UnityEngine.Debug.LogError(message: string.Format("[VBTESTLOGGGGG][WARNING]: Incompatible Metagame Engine"));
            }
        }

        private void UpdateAndShowMap()
        {
            mapUpdate.Dispatch();

            // The node-appear sound plays only while the metagame is unfinished and a current
            // puzzle has been set by a spin result.
            if (!metaModel.metagameComplete && metaModel.currentPuzzleId > -1)
            {
                commonGameObjectRefs.GetAudioController().PlaySound("SFX_Node_Appear", false);
            }

            int currPuzz = GetPuzzleInProgressId();
            // Opens the in-progress puzzle only when no puzzle panel is already open (openPuzzleId
            // below 0); for example currPuzz 9 waits 3.0 s and any other id waits 1.0 s.
            if (currPuzz > -1 && metaModel.openPuzzleId < 0)
            {
                Retain();
                LeanTween.delayedCall(((currPuzz == 9) ? (1.0f + 2.0f) : (1.0f)), () =>
                {
                    mapLocClicked.Dispatch(currPuzz);
                    Release();
                });
            }
            else
            {
                Release();
            }
        }

        /// <summary>
        /// Scans puzzlesData in list order and returns the id of the first InProgress puzzle, or -1
        /// when none is; unlike GetCurrentPuzzleId in the spin-result command, Unlocked puzzles do
        /// not count.
        /// </summary>
        private int GetPuzzleInProgressId()
        {
            int id = -1;
            foreach (PuzzleData pd in metaModel.puzzleSetData.puzzlesData)
            {
                if (pd.status == ENTRY_STATUS.InProgress)
                {
                    id = pd.id;
                    break;
                }
            }
            return id;
        }
    }

    /// <summary>
    /// Fills the shared model after the base command has extracted config, then announces it with
    /// MetagameInitialized.
    /// </summary>
    public class InitMetagameCollection1Command : InitMetaGameCommand
    {
        [Inject]
        public MetagameInitialized configSignal { get; set; }

        [Inject]
        IVBNetworkService networkService;

        private MetagameCollection1Model metaModel;

        public override void Execute()
        {
            base.Execute();
        }

        protected override void ExtractConfigData()
        {
            base.ExtractConfigData();
            // The as cast yields null when the base model has another type, and each Init step
            // below would then throw NullReferenceException.
            metaModel = (this.metaGameModel as MetagameCollection1Model);

            // InitPuzzleData must run before InitConfig, which writes config into puzzlesData by
            // index and would run past the end of an empty list.
            InitPuzzleData();
            InitMapData();
            InitConfig();

            UnityEngine.Debug.LogWarning(" InitMetagameCollection1Command (metaModel) :\n" + JsonConvert.SerializeObject(metaModel));
            // Dispatched only after all three Init steps, so listeners see filled puzzle, map and
            // config data.
            configSignal.Dispatch();
        }

        private void InitConfig()
        {
            IVbEngineConfig engineConfig = networkService.GetVBConfig<VbEngineConfig<VBMetaGameEngine, VBClientConfig>>();
            VBCollectionMiniGameEngine colletionConfig = engineConfig.GetMiniGameEngine<VBCollectionMiniGameEngine>();

            // Ordinal comparison is exact and case-sensitive; any other engine id leaves
            // configData unassigned and does not set isInitDataReceived, which sends
            // DisplayMetaTilePuzzleCommand down its incompatible-engine branch.
            if (colletionConfig.id.Equals("TilePuzzleMiniGameEngine", StringComparison.Ordinal))
            {
                metaModel.configData = colletionConfig;

                metaModel.isInitDataReceived = true;

                // Copies tile node idx onto puzzle idx; a shorter tileNodes list leaves later
                // puzzles without config, while a longer one indexes past the end of puzzlesData.
                for (int i = colletionConfig.tileNodes.Count, idx = 0; idx < i; idx++)
                {
                    metaModel.puzzleSetData.puzzlesData[idx].staticData.config = colletionConfig.tileNodes[idx];
                }
            }
        }

        private void InitPuzzleData()
        {
            // -1 means no current puzzle until a spin result sets one in ProcessData.
            metaModel.currentPuzzleId = -1;

            for (int i = CollectionStaticData.GetMaxPuzzleCount(), idx = 0; idx < i; idx++)
            {
                // Ids equal list positions, which other commands rely on when they index
                // puzzlesData by id or by a one-based key minus one; the list is appended to, not
                // cleared, so this holds only when it starts empty.
                PuzzleData puzzleData = new PuzzleData();
                puzzleData.id = idx;
                puzzleData.staticData = CollectionStaticData.GetPuzzleStaticData(idx);

                // Each new puzzle starts with a random piece order; ProcessData later replaces it
                // with the server's tile positions or the solved order.
                puzzleData.order = MetaUtility.GetRandomOrder(CollectionStaticData.PiecesPerPuzzle());
                puzzleData.isNew = true;

                metaModel.puzzleSetData.puzzlesData.Add(puzzleData);
            }
        }

        private void InitMapData()
        {
            for (int i = CollectionStaticData.MaxMaplocations(), idx = 0; idx < i; idx++)
            {
                MapLocationData locData = new MapLocationData();
                locData.id = idx;
                locData.status = ENTRY_STATUS.None;

                metaModel.mapData.locationsData.Add(locData);
            }
        }
    }

    /// <summary>
    /// Applies one server spin result to the model, then steps through optional FTUE, reward and
    /// milestone popups before dispatching showMeta.
    /// </summary>
    public class MetagameCollection1SpinResultCommand : MetaGameSpinResultCommand
    {
        [Inject]
        CommonGameObjectRefs commonGameObjectRefs;

        [Inject]
        IVBNetworkService networkService;

        /// <summary>
        /// Read-only alias of the inherited resultVO.
        /// </summary>
        public IMetaSpinResultVO resultVO2 => resultVO;

        [Inject]
        public ShowMetagameCollection1 showMeta { get; set; }

        [Inject]
        public MetagameCollection1Model metaModel { get; set; }

        [Inject]
        public ShowPuzzleRewardPanel showPuzzReward { get; set; }

        [Inject]
        public PuzzleRewardPanelClosed puzzRewardClosed { get; set; }
        [Inject]
        public NodeStatus nodeStatus { get; set; }

        [Inject]
        public OnMetaFTUEPopupClosed onFTUEPopupClosed { get; set; }

        [Inject]
        public CollectionsModel collectionsModel { get; set; }

        [Inject]
        public CheckMilestoneCompleteSignal checkMileStoneCompleteSignal { get; set; }

        public override void Execute()
        {
            base.Execute();

            try
            {
                // The as cast gives null for another result type; the first dereference then
                // throws, the catch logs it, and no map is shown for this spin.
                MetagameCollection1SpinResultVO spinResultVO = resultVO2 as MetagameCollection1SpinResultVO;
                VBLog.LeaveBreadcrumb("[MetagameCollection1SpinResultCommand]: spinResultVO: " + JsonConvert.SerializeObject(resultVO2));
                // Stored before ProcessData and ProcessTilePuzzleResult, which both read the
                // result back from the model rather than from this local.
                metaModel.resultVO = spinResultVO;
                metaModel.currentLevel = spinResultVO.GetCurrentLevel();
                
                metaModel.isMetaGameComplete = spinResultVO.IsTLCCompleted();
                collectionsModel.maxRequired = spinResultVO.newSessionState.GetCollectiblesRequired();

                // Node status goes out before ProcessData updates the puzzles, carrying the server
                // statuses with Unlocked rewritten to None.
                UpdateProgressionNodeStatus(spinResultVO.metaGameWins.levelStatus);
                ProcessData();

                // New players see nothing further until the FTUE popup signals it was closed;
                // OnMetaFTUEPopupClosed then resumes the chain.
                if (playerModel.IsUserNewToMetagame)
                {
                    onFTUEPopupClosed.AddListener(OnMetaFTUEPopupClosed);
                    Retain();
                }
                else
                {
                    ProcessTilePuzzleResult();
                }

            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so fields assigned before the failing line
                // stay in the model.
                VBLog.LogHandledException(new LogException("[MetagameCollection1SpinResultCommand]: DispatchResult: Error: ", e));
            }
        }

        void OnMetaFTUEPopupClosed()
        {
            onFTUEPopupClosed.RemoveListener(OnMetaFTUEPopupClosed);
            // The listener is removed first so a later close of another popup on the same signal
            // does not rerun this; the 0.5 s delay spaces the popup from the next step.
            LeanTween.delayedCall(0.5f, ProcessTilePuzzleResult);
        }

        void ProcessTilePuzzleResult()
        {
            // A positive tokensEarned sends the player through the reward panel first; zero goes
            // straight to the milestone check or the map.
            if (metaModel.resultVO.metaGameWins.tokensEarned > 0)
            {
                handlePuzzleReward();
            }
            else
            {

                Retain();

                // The milestone popup is requested only when the current level is a milestone, has
                // a valid milestone index and is an intro milestone; its close is awaited on the
                // same OnMetaFTUEPopupClosed signal as the FTUE popup.
                if (metaModel.isAMileStone(metaModel.currentLevel) && metaModel.GetMilestoneIndex(metaModel.currentLevel) != -1 && metaModel.IsIntroMileStone(metaModel.currentLevel))
                {
                    checkMileStoneCompleteSignal.Dispatch(true);
                    onFTUEPopupClosed.AddListener(OnMilestonePopupClosed);
                }
                else
                {
                    // No delay here, unlike the 0.5 s used once a popup has closed.
                    DisplayMetaTilePuzzle(0f);
                }
            }
        }

        void handlePuzzleReward()
        {
            long earnedReward = metaModel.resultVO.metaGameWins.tokensEarned;

            PuzzleCompletePanelVO data = new PuzzleCompletePanelVO();
            data.coins = earnedReward;
            // currentPuzzleId already points at the next puzzle after completion, so the finished
            // one is id-1. For example, after puzzle 3 is completed currentPuzzleId is 4 and the
            // panel uses 3. After the final puzzle it is not advanced, so it is used as is.
            data.id = metaModel.metagameComplete ? metaModel.currentPuzzleId : metaModel.currentPuzzleId - 1;
            // FormatNumber takes ulong; the value is positive on this path because
            // ProcessTilePuzzleResult calls here only when tokensEarned is above zero.
            data.message = $"{Utility.FormatNumber((ulong)earnedReward)} Coins";

            // Badges are matched against currentPuzzleId, not data.id; when none matches,
            // badgeData stays unassigned.
            foreach (ClientConfigDataVO clientPuzzData in ((networkService.GetVBConfig<IVbEngineConfig>().GetClientConfig()) as VBClientConfig).badgesData)
            {
                if (clientPuzzData.id == metaModel.currentPuzzleId)
                {
                    data.badgeData = clientPuzzData;
                    break;
                }
            }

            showPuzzReward.Dispatch(data);
            puzzRewardClosed.AddListener(OnPuzzRewardPanelClosed);
            Retain();
        }

        void OnPuzzRewardPanelClosed()
        {
            puzzRewardClosed.RemoveListener(OnPuzzRewardPanelClosed);

            // Same milestone test as ProcessTilePuzzleResult, reached after the reward panel
            // instead of directly.
            if (metaModel.isAMileStone(metaModel.currentLevel) && metaModel.GetMilestoneIndex(metaModel.currentLevel) != -1 && metaModel.IsIntroMileStone(metaModel.currentLevel))
            {
                checkMileStoneCompleteSignal.Dispatch(true);
                onFTUEPopupClosed.AddListener(OnMilestonePopupClosed);
                Retain();
            }
            else
            {
                DisplayMetaTilePuzzle(0.5f);
            }
        }

        /// <summary>
        /// Like OnMetaFTUEPopupClosed, this handler removes its listener.
        /// </summary>
        void OnMilestonePopupClosed()
        {
            onFTUEPopupClosed.RemoveListener(OnMilestonePopupClosed);
            DisplayMetaTilePuzzle(0.5f);
        }

        void DisplayMetaTilePuzzle(float delay = 0.5f)
        {
            // The Release in the callback closes the Retain taken on the path that led here, after
            // showMeta has been dispatched.
            LeanTween.delayedCall(delay, () =>
            {
                showMeta.Dispatch();
                Release();
            });
        }

        /// <summary>
        /// Maps each one-based levelStatus key to puzzle key-1 and sets its status and order: for
        /// example key 3 marked InProgress gives puzzle 2 the server tilePositions when they hold
        /// exactly PiecesPerPuzzle entries, otherwise a fresh random order with isNew unchanged;
        /// Completed gets the solved order. Other statuses keep their existing order.
        /// </summary>
        void ProcessData()
        {
            SyncMapData();

            foreach (KeyValuePair<int, string> entry in metaModel.resultVO.metaGameWins.levelStatus)
            {
                // A key of 0 or above the puzzle count indexes outside puzzlesData; SyncMapData
                // indexes locationsData with the same keys.
                PuzzleData puzzData = metaModel.puzzleSetData.puzzlesData[entry.Key - 1];
                puzzData.status = MetaUtility.StatusToEnum(entry.Value);

                if (MetaUtility.StatusToEnum(entry.Value) == ENTRY_STATUS.InProgress)
                {
                    List<int> tileOrder = metaModel.resultVO.metaGameWins.tilePositions;

                    if (tileOrder != null && tileOrder.Count == CollectionStaticData.PiecesPerPuzzle())
                    {
                        //load distorted puzzle
                        puzzData.order = tileOrder;
                        puzzData.isNew = false;
                    }
                    else
                    {
                        puzzData.order = MetaUtility.GetRandomOrder(CollectionStaticData.PiecesPerPuzzle());
                    }
                }
                else if (MetaUtility.StatusToEnum(entry.Value) == ENTRY_STATUS.Completed)
                {
                    //load completed puzzle
                    puzzData.order = MetaUtility.GetOredredList(CollectionStaticData.PiecesPerPuzzle());
                    puzzData.isNew = false;
                }
            }

            // The first InProgress or Unlocked puzzle in list order becomes current;
            // metagameComplete is only ever set to true here and is never cleared by this code.
            int currentPuzId = GetCurrentPuzzleId();
            if (currentPuzId > -1)
            {
                metaModel.currentPuzzleId = currentPuzId;
            }
            else
            {
                //none of the puzzles are in progress or unlocked so meta game is done
                metaModel.metagameComplete = true;
            }
        }

        void SyncMapData()
        {
            foreach (KeyValuePair<int, string> entry in metaModel.resultVO.metaGameWins.levelStatus)
            {
                // Map locations and puzzles share these keys, so locationsData must have an entry
                // for every key the server sends.
                metaModel.mapData.locationsData[entry.Key - 1].status = MetaUtility.StatusToEnum(entry.Value);
            }
        }

        int GetCurrentPuzzleId()
        {
            int id = -1;

            foreach (PuzzleData pd in metaModel.puzzleSetData.puzzlesData)
            {
                if (pd.status == ENTRY_STATUS.InProgress || pd.status == ENTRY_STATUS.Unlocked)
                {
                    id = pd.id;
                    break;
                }
            }

            return id;
        }

        /// <summary>
        /// Builds a copy of the status map in which entries parsed as Unlocked carry the None
        /// string and all others pass through; for example Completed, InProgress, Unlocked go out
        /// as Completed, InProgress, None. Keys stay sorted, and the copy is dispatched with true.
        /// </summary>
        private void UpdateProgressionNodeStatus(SortedDictionary<int, string> resultStatus)
        {
            SortedDictionary<int, string> nodeResult = new SortedDictionary<int, string>();

            foreach (KeyValuePair<int, string> entry in resultStatus)
            {
                if (MetaUtility.StatusToEnum(entry.Value) == ENTRY_STATUS.Unlocked)
                {
                    nodeResult.Add(entry.Key, MetaUtility.StatusToString(ENTRY_STATUS.None));
                }
                else
                {
                    nodeResult.Add(entry.Key, entry.Value);
                }
            }

            nodeStatus.Dispatch(nodeResult, true);
        }
    }
}
