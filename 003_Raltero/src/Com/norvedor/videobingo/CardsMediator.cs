/*
 * Mediates the container of all card views, reaching each card through the view's indexer. It
 * forwards card-level signals to the card view named in each value object: daubs, invalid daubs,
 * anticipation, unavailable numbers, wild ball highlights, collectible daubs and missed daub
 * counts. It also relays the container's cards-ready event as a game-wide signal. At game setup it
 * fills each card with its numbers and, in meta or puzzle games, with collectible data. On a
 * saved-game reload it then restores daubs, anticipation and bingo highlights, and collected path
 * tiles from the models.
 */
using System.Collections.Generic;
using Zenject;
using frame8.Logic.Misc.Other.Extensions;

namespace com.norvedor.videobingo
{
    public class CardsMediator : VBSceneMediator
    {
        private CardsView _view;
        [Inject]
        public CardsView view
        {
            get { return _view; }
            set { _view = value; base.view = _view; }
        }
        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs { get; set; }

        [Inject]
        public CardsModel cardsModel { get; set; }

        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public UIConfigModel uiConfigModel { get; set; }

        [Inject]
        public AssetManager assetManager { get; set; }

        [Inject]
        public CollectionsModel collectionsModel { get; set; }

        [Inject]
        public ProgressionModel progressionModel { get; set; }

        [Inject]
        public ConfigModel configModel { get; set; }

        [Inject]
        public CallerModel callerModel { get; set; }

        [Inject]
        private VBAudioController vbAudioController { get; set; }

        [Inject]
        public PatternsModel patternsModel { get; set; }

        [Inject]
        public BingoResultsModel resultsModel { get; set; }

        [Inject]
        public OnValidDaub OnValidDaub { get; set; }

        [Inject]
        public OnInvalidDaub OnInvalidDaub { get; set; }

        [Inject]
        public PlayGameCardSetupSignal playGameCardSetupSignal { get; set; }

        [Inject]
        public HighlightBingoAnticipation HighlightBingoAnticipation { get; set; }

        [Inject]
        public RemoveBingoAnticipationHighlight RemoveBingoAnticipationHighlight { get; set; }

        [Inject]
        public ResetBingoAnticipationHighlight ResetBingoAnticipationHighlight { get; set; }

        [Inject]
        public HighlightNumberUnavailable HighlightNumberUnavailable { get; set; }

        [Inject]
        public RemoveHighlightNumberUnavailable RemoveHighlightNumberUnavailable { get; set; }

        [Inject]
        public HighlightWildBallSelection HighlightWildBallSelection { get; set; }

        [Inject]
        public RemoveHighlightWildBallSelection RemoveHighlightWildBallSelection { get; set; }

        [Inject]
        public OnDaubCollectible OnDaubCollectible { get; set; }

        [Inject]
        public OnCallerBoardToggle OnCallerBoardToggle { get; set; }

        [Inject]
        public OnUpdateMissedDaubCount OnUpdateMissedDaubCount { get; set; }
        
        [Inject]
        public OnCardsReady onCardsReady { get; set; }

		[Inject]
        public ToggleInteraction ToggleInteraction { get; set; }

        [Inject]
        public UpdateMissedDaubCount updateMissedDaubCount { get; set; }

        [Inject]
        public PlayerModel playerModel { get; set; }

        [Inject]
        public MetaFTUEShowHowToPlaySignal howToPlaySignal { get; set; }

        [Inject]
        public UpdateCollectibleCount UpdateCollectibleCount { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            view.vbAudioController = vbAudioController;
            view.InitView();

            view.UpdateCollectible.AddListener(OnUpdateCollectible);
            view.cardsReady.AddListener(OnCardsReady);
            OnValidDaub.AddListener(OnDaub);
            OnInvalidDaub.AddListener(InvalidDaub);
            playGameCardSetupSignal.AddListener(OnStartPlayAnim);
            HighlightBingoAnticipation.AddListener(OnBingoAnticipation);
            RemoveBingoAnticipationHighlight.AddListener(OnRemoveBingoAnticipation);
            ResetBingoAnticipationHighlight.AddListener(ResetAnticipationHighlight);
            HighlightNumberUnavailable.AddListener(OnNumberUnavailable);
            RemoveHighlightNumberUnavailable.AddListener(OnRemoveNumberUnavailable);
            HighlightWildBallSelection.AddListener(OnWildBallSelection);
            RemoveHighlightWildBallSelection.AddListener(OnRemoveWildBallSelection);
            // Collectible daubs are routed only in PathFinder games, and caller board toggles and
            // missed daub counts only on phones; Cleanup removes the collectible listener
            // unconditionally.
            if (gameModel.mainGameType == E_MAIN_GAME_TYPE.PathFinder)
                OnDaubCollectible.AddListener(OnCollectibleDaub);
            if (configModel.isPhone)
            {
                OnCallerBoardToggle.AddListener(OnSwitchView);
                OnUpdateMissedDaubCount.AddListener(UpdateMissedDaubCount);
            }
        }

        protected override void OnResetView(ResetViewVO vo)
        {
            base.OnResetView(vo);
            // Stops path animations started by every CardMediator, which all run under this shared
            // manager name, so they do not continue past the reset.
            CoroutineManager.StopAllCoroutines(CardMediator.COROUTINES_MANAGER_NAME);
        }

        public override void Cleanup()
        {
            try
            {
                view.UpdateCollectible.RemoveListener(OnUpdateCollectible);
                view.cardsReady.RemoveListener(OnCardsReady);
                OnValidDaub.RemoveListener(OnDaub);
                OnInvalidDaub.RemoveListener(InvalidDaub);
                playGameCardSetupSignal.RemoveListener(OnStartPlayAnim);
                HighlightBingoAnticipation.RemoveListener(OnBingoAnticipation);
                RemoveBingoAnticipationHighlight.RemoveListener(OnRemoveBingoAnticipation);
                ResetBingoAnticipationHighlight.RemoveListener(ResetAnticipationHighlight);
                HighlightNumberUnavailable.RemoveListener(OnNumberUnavailable);
                RemoveHighlightNumberUnavailable.RemoveListener(OnRemoveNumberUnavailable);
                HighlightWildBallSelection.RemoveListener(OnWildBallSelection);
                RemoveHighlightWildBallSelection.RemoveListener(OnRemoveWildBallSelection);
                OnDaubCollectible.RemoveListener(OnCollectibleDaub);
                if (configModel.isPhone)
                {
                    OnCallerBoardToggle.RemoveListener(OnSwitchView);
                    OnUpdateMissedDaubCount.RemoveListener(UpdateMissedDaubCount);
                }
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[CardsMediator]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }

        void OnCardsReady()
        {
           
            // CardMediator instances listen for this signal to add their path finder parts. Users
            // new to the meta game are then shown how to play.
            onCardsReady.Dispatch();

            if (playerModel.IsUserNewToMetagame)
                howToPlaySignal.Dispatch();
        }

        void OnSwitchView(bool state)
        {
            // For each selected card the missed daub panel is set to the opposite of state. When
            // state is false, the count listener is added and a count update is requested, once
            // per card; when it is true, the listener is removed. The container view is told last.
            for (int i = 0; i < gameModel.cardsSelected; i++)
            {
                view[i].ToggleMissedDaubPanel(!state);
                if (!state)
                {
                    OnUpdateMissedDaubCount.AddListener(UpdateMissedDaubCount);
                    updateMissedDaubCount.Dispatch();
                }
                else
                    OnUpdateMissedDaubCount.RemoveListener(UpdateMissedDaubCount);
            }
            view.OnSwitchView(state);
        }

        void UpdateMissedDaubCount(int count, int cardId)
        {
            // cardId indexes the container view directly, so it must be a valid card index.
            view[cardId].UpdateMissedDaubCount(count);
        }

        void OnCollectibleDaub(CollectibleDaubVO vo)
        {
            // The card view is updated first. The animation then uses the fixed puzzle piece asset
            // while a puzzle is active, otherwise the collection asset for the collectible id, and
            // a sound follows.
            view[vo.cardId].OnCollectibleDaub(vo.cellId, vo.collectibleId);
            if (progressionModel.isPuzzleActive)
            {
                view.PlayCollectibleAnim(vo.cardId, vo.cellId, vo.collectibleId, "CollectiblePuzzlePiece");
            }
            else
            {
                view.PlayCollectibleAnim(vo.cardId, vo.cellId, vo.collectibleId, collectionsModel.GetAssetNameForId(vo.collectibleId));
            }
            commonGameObjectRefs.GetAudioController().PlaySound("SFX_CollectibleDaub", false);
        }

        public void OnUpdateCollectible()
        {
            // Reports the collections model's collected count and required maximum each time a
            // card view signals a collectible update.
            UpdateCollectibleCount.Dispatch(collectionsModel.GetCollectiblesCount(), collectionsModel.maxRequired);
        }

        void OnStartPlayAnim(GameStartDataVO vo)
        {
            // Cards are always filled first; only a saved-game reload then restores progress on
            // top of the fresh data.
            SetUpCards(vo);
            if (vo.gameLoadType == GameLoadState.GameSavedReload)
                RestoreCards();
        }

        void SetUpCards(GameStartDataVO gameStartData)
        {
            // Each of the numCards cards gets its cell numbers. Extra collectible data is applied
            // only while the meta game or a puzzle is active, together with the container's
            // showCollectibleAnim flag.
            for (int i = 0; i < cardsModel.numCards; i++)
            {
                List<int> cardData = cardsModel.GetCellsDataForCard(i);
                view[i].UpdateData(cardData);
            }

            if (progressionModel.isMetaGameActive || progressionModel.isPuzzleActive)
            {
                for (int i = 0; i < cardsModel.numCards; i++)
                {
                    List<int> cardData = cardsModel.GetCellsExtraDataForCard(i);
                    view[i].UpdateCollectibleData(cardData, assetManager, collectionsModel, progressionModel, view.showCollectibleAnim);
                }
            }
        }

        public void InvalidDaub(DaubVO vo)
        {
            view[vo.cardId].OnInvalidDaub(vo.cellId);
        }

        public void OnDaub(DaubVO vo)
        {
            // The card cell holds a ball number, and the matching caller ball decides the daub's
            // look. A prize ball adds its award to that card's prize winnings (an award of 50
            // raises them by 50) and is stored as the caller's prize award.
            CallerBall ball = callerModel.GetBallByNumber(cardsModel.GetCellsDataForCard(vo.cardId)[vo.cellId]);
            view[vo.cardId].onDaub(vo.cellId, ball, vo.daubType);
            if (ball.ballType == "prize")
            {
                resultsModel.resultForCard(vo.cardId).prizeWinnings += (ulong)ball.award;
                callerModel.PrizeBallAward = ball.award;
            }
        }

        /// <summary>
        /// This and the handlers below pick the card view by vo.cardId and pass the cell id on;
        /// they keep no state.
        /// </summary>
        public void OnBingoAnticipation(BingoAnticipationVO vo)
        {
            view[vo.cardId].OnBingoAnticipation(vo.cellId);
        }

        public void OnRemoveBingoAnticipation(BingoAnticipationVO vo)
        {
            view[vo.cardId].OnRemoveBingoAnticipation(vo.cellId);
        }

        public void ResetAnticipationHighlight(BingoAnticipationVO vo)
        {
            view[vo.cardId].ResetAnticipatoryGlow(vo.cellId);
        }

        public void OnNumberUnavailable(CalledCardNumberVO vo)
        {
            view[vo.cardId].OnNumberUnavailable(vo.cellId);
        }

        public void OnRemoveNumberUnavailable(CalledCardNumberVO vo)
        {
            view[vo.cardId].OnRemoveNumberUnavailable(vo.cellId);
        }

        public void OnWildBallSelection(WildBallSelectionVO vo)
        {
            view[vo.cardId].OnWildBallSelection(vo.cellId);
        }

        public void OnRemoveWildBallSelection(WildBallSelectionVO vo)
        {
            view[vo.cardId].OnRemoveWildBallSelection(vo.cellId);
        }

        private void RestoreCards()
        {
            // Per card, daubs are restored before anticipation and bingo highlights, and collected
            // path tiles last.
            for (int i = 0; i < cardsModel.numCards; i++)
            {
                RestoreDaubedCells(i);
                RestoreAnticipationHighlights(i);
                RestoreBingoHighlights(i);
                RestoreCollectedTiles(i);
            }
        }

        private void RestoreDaubedCells(int cardId)
        {
            CardView cardView = view[cardId];
            List<int> daubTypes = cardsModel.GetDaubDataTypeForCard(cardId);
            for (int i = 0; i < daubTypes.Count; i++)
            {
                // Entries above 0 are daub types cast to ENUM_DAUB_TYPE; 0 or less means the cell
                // is not daubed. Daubed collectible cells also get their collectible state
                // restored.
                int daubType = daubTypes[i];

                if (daubType > 0)
                {
                    ENUM_DAUB_TYPE enumDaubType = (ENUM_DAUB_TYPE)daubType;
                    cardView.RestoreDaubbedCell(i, enumDaubType);

                    if (cardsModel.IsCollectibleCell(cardId, i))
                    {
                        cardView.RestoreDaubbedCollectibleCell(i);
                    }
                }
            }
        }

        private void RestoreCollectedTiles(int cardIndex)
        {
            // Only PathFinder games restore collected tiles; each entry equal to 1 marks slot i
            // collected, the same marking CardMediator.CheckPath makes.
            if (gameModel.mainGameType == E_MAIN_GAME_TYPE.PathFinder)
            {
                List<int> tempCollected = cardsModel.GetCollectedTilesForCard(cardIndex);
                CardView cardView = view[cardIndex];
                for (int i = 0; i < tempCollected.Count; i++)
                {
                    if (tempCollected[i] == 1)
                        cardView.RestoreDaubbedPathFinderCollectibleCell(i);
                }
            }
        }

        private void RestoreAnticipationHighlights(int cardId)
        {
            // Every pattern of every available type is checked against the card's daubs as a
            // nested list. A returned index other than -1 is recorded on the card's result and
            // dispatched as a highlight, which this mediator itself routes to the card view
            // through OnBingoAnticipation.
            BingoResult bingoResult = resultsModel.resultForCard(cardId);
            List<List<int>> daubData = cardsModel.GetDaubDataForCardAsNestedList(cardId);
            List<string> availableTypes = patternsModel.availablePatternTypes;

            foreach (string type in availableTypes)
            {
                List<Pattern> patterns = patternsModel.GetPatternsByType(type);
                foreach (Pattern pattern in patterns)
                {
                    int index = bingoResult.getAnticipationIndex(pattern.overlay, daubData);
                    if (index != -1)
                    {
                        bingoResult.addAnticipationIndex(pattern.patternId, index);
                        HighlightBingoAnticipation.Dispatch(new BingoAnticipationVO(cardId, index));
                    }
                }
            }
        }

        private void RestoreBingoHighlights(int cardId)
        {
            CardView cardView = view[cardId];
            BingoResult bingoResult = resultsModel.resultForCard(cardId);
            List<string> availableTypes = patternsModel.availablePatternTypes;

            // A pattern is highlighted when its id appears among the result's completed ids, using
            // the same type-plus-id name that CardMediator.OnBingo uses.
            foreach (string type in availableTypes)
            {
                List<Pattern> patterns = patternsModel.GetPatternsByType(type);
                foreach (Pattern pattern in patterns)
                {
                    foreach (int winningPatternId in bingoResult.completedPatternIds)
                    {
                        if (pattern.patternId == winningPatternId)
                        {
                            cardView.EnableHighlightByName(pattern.patternType + pattern.patternId);
                        }
                    }
                }
            }
        }
        
    }    
}
