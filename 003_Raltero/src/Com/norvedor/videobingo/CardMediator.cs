/*
 * Mediates one bingo card view. It gives the view its models and daub signal, highlights the
 * patterns a bingo completes, and plays the bingo celebration while recording the bingo tier for
 * the card. In PathFinder games it marks each valid daub on the view's grid and asks the view's
 * path finder whether any collectible slot now has a route. It animates each found collectible
 * along that route on a named coroutine manager. A static counter shared by every card counts
 * these animations in flight: while it is above zero the meta game button stays disabled, and it
 * is enabled again after the last one ends, or after a deferred wild ball caller pause.
 */
using System;
using System.Collections.Generic;
using Zenject;
using frame8.Logic.Misc.Other.Extensions;
using UnityEngine;
using System.Collections;

namespace com.norvedor.videobingo
{
    public class CardMediator : VBSceneMediator
    {
        private CardView _view;
        [Inject]
        public CardView view
        {
            get { return _view; }
            // Assigning also stores the card view in the base mediator, so both refer to the same
            // instance.
            set { _view = value; base.view = _view; }
        }
        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs { get; set; }

        [Inject]
        public BingoResultsModel resultsModel { get; set; }

        [Inject]
        public CardsModel cardsModel { get; set; }

        [Inject]
        public CallerModel callerModel { get; set; }

        [Inject]
        public OnBingo onBingo { get; set; }

        [Inject]
        public OnPlayBingoAnimation OnPlayBingoAnimation { get; set; }

        [Inject]
        public RemoveBingoAnticipationHighlight RemoveBingoAnticipationHighlight { get; set; }

        [Inject]
        private VBAudioController vbAudioController { get; set; }

        [Inject]
        public VbSendAnalytics VbSendAnalytics { get; set; }

        [Inject]
        public OnCardsReady onCardsReady { get; set; }

        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public PlayerModel playerModel { get; set; }

        [Inject]
        public meta.IMetaGameModel metaGameModel { get; set; }

        [Inject]
        public OnValidDaub onValidDaub { get; set; }

        [Inject]
        public OnDaubCollectible OnDaubCollectible { get; set; }
        
		[Inject]
		public ToggleInteraction toggleInteraction { get; set; }

        [Inject]
        public PauseGameSignal pauseGameSignal { get; set; }

        [Inject]
        public ResumeGameSignal resumeGameSignal { get; set; }

        [Inject]
        public OnShowMainGame onShowMainGame { get; set; }

        [Inject]
        public CallerPauseStateUpdate callerPauseStateUpdate { get; set; }

        [Inject]
        public OnDaub onDaubSignal { get; set; }

        /// <summary>
        /// Effects spawned by finished collectible animations; they are destroyed on reset, when
        /// the main game screen is shown, and on cleanup.
        /// </summary>
        private List<GameObject> spawnedObjects = new List<GameObject>();
        public List<int> collectedTiles;
        /// <summary>
        /// Name of the coroutine manager that runs path animations; CardsMediator stops all its
        /// coroutines on reset and Cleanup removes it.
        /// </summary>
        public const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.pathFinder";
        /// <summary>
        /// Static, so it is shared by every card mediator: the number of collectible path
        /// animations started and not yet finished. It is zeroed on reset in PathFinder games.
        /// </summary>
        private static int _count;
        /// <summary>
        /// Set when a wild ball daub finds no new path while no animation is running, so the meta
        /// game button is enabled only when the caller leaves its wild ball pause.
        /// </summary>
        private bool isWildBallDaubComplete;

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            view.cardsModel = cardsModel;
            view.callerModel = callerModel;
            view.gameModel = gameModel;
            view.vbAudioController = vbAudioController;
            view.onDaubSignal = onDaubSignal;
            onBingo.AddListener(OnBingo);
            OnPlayBingoAnimation.AddListener(PlayBingoAnimation);

            view.ToggleMissedDaubPanel(false);
            view.UpdateMissedDaubCount(0);
            onCardsReady.AddListener(OnCardsReady);
            pauseGameSignal.AddListener(OnGamePause);
            resumeGameSignal.AddListener(OnGameResume);
            onShowMainGame.AddListener(OnShowMainGameScreen);
            // The caller pause listener only serves the wild ball deferral in CheckPath, so it is
            // added only in PathFinder games; Cleanup removes it regardless.
            if (gameModel.mainGameType == E_MAIN_GAME_TYPE.PathFinder)
                callerPauseStateUpdate.AddListener(OnCallerPauseStateUpdate);
        }

        private void OnCardsReady()
        {
            // Only cards whose id is below the number selected take part; the same test guards the
            // listener removal in OnResetView, so additions and removals pair up.
            if (view.id < gameModel.cardsSelected && gameModel.mainGameType == E_MAIN_GAME_TYPE.PathFinder)
            {
                view.AddPathFinderComponents();
                onValidDaub.AddListener(OnValidDaub);
            }
        }

        protected override void OnResetView(ResetViewVO vo)
        {
            base.OnResetView(vo);
            // Since _count is static, each card mediator that resets zeroes it for all cards.
            if (gameModel.mainGameType == E_MAIN_GAME_TYPE.PathFinder)
                _count = 0;

            if (view.id < gameModel.cardsSelected && gameModel.mainGameType == E_MAIN_GAME_TYPE.PathFinder)
                onValidDaub.RemoveListener(OnValidDaub);
            ClearSpawnedObjects();
        }
        private void ClearSpawnedObjects()
        {
            if (spawnedObjects != null && spawnedObjects.Count > 0)
            {
                for (int i = 0; i < spawnedObjects.Count; i++)
                {
                    if (spawnedObjects[i] != null)
                    {
                        UnityEngine.Object.Destroy(spawnedObjects[i]);
                    }
                }
                spawnedObjects.Clear();
            }
        }

        private void OnShowMainGameScreen()
        {
            ClearSpawnedObjects();
        }
        private void OnValidDaub(DaubVO vo)
        {
            if (vo.cardId == view.id)
            {
                // Utility turns the cell id, with a grid width of 5, into the two map indices; the
                // daubed cell is set to 1 before CheckPath runs.
                var cell = view.cellsView.Cells.Find(p => p.id == vo.cellId);
                view.map[Utility.XIndexFromId(cell.id, 5), Utility.YIndexFromId(cell.id, 5)] = 1;
                CheckPath(vo);
            }
        }

        private void CheckPath(DaubVO daubVO)
        {
            //if new user then return;
            if (playerModel.IsFirstTimeUser || (metaGameModel != null && metaGameModel.isMetaGameComplete))
                return;

            // count holds this daub's finds for this card only, while _count is the shared
            // in-flight total.
            int count = 0;
            var tempCollected = cardsModel.GetCollectedTilesForCard(view.id);
            // Each of the five slots not yet collected is tested with FindPath(i, 4); a non-empty
            // path marks the slot collected so it is not found again. Example: if slots 1 and 3
            // get paths on this daub, count becomes 2, _count rises by 2, two animations start,
            // and one collectible daub with count 2 is dispatched.
            for (int i = 0; i < 5; i++)
            {
                if (tempCollected[i] != 1)
                {
                    var result = view.graphPathFinder.FindPath(i, 4);
                    if (result != null && result.Count != 0)
                    {
                        tempCollected[i] = 1;
                        _count++;
                        count++;
                        CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, StartMovement(i, result));
                    }
                }
            }
            if (count > 0)
            {
                OnDaubCollectible.Dispatch(new CollectibleDaubVO(view.id, 0, 1, count));//for dot caller only
            }
            // While any animation on any card is in flight the button is disabled. With none in
            // flight, a normal daub enables it, but a wild ball daub defers enabling to
            // OnCallerPauseStateUpdate.
            if (_count > 0)
            {
                toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME_META_GAME_BTN, false));
            }
            else if (daubVO.daubType != ENUM_DAUB_TYPE.WILD)
            {
                toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME_META_GAME_BTN, true));
            }
            else
            {
                isWildBallDaubComplete = true;
            }
        }

        private void OnCallerPauseStateUpdate(bool state, ENUM_CALLER_PAUSE_TYPE type)
        {
            // Acts when the caller leaves a wild ball pause after a deferred wild ball daub;
            // clearing the flag keeps the button from being enabled again later.
            if (!state && type == ENUM_CALLER_PAUSE_TYPE.WILDBALL && isWildBallDaubComplete)
            {
                isWildBallDaubComplete = false;
                toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME_META_GAME_BTN, true));
            }
        }

        IEnumerator StartMovement(int index, List<int> path)
        {
            yield return new WaitForSeconds(0.15f);
            // The collectible cell whose id equals the slot index is made the last sibling so it
            // draws over the other cells while it moves.
            var pNode = view.cellsView.CollectibleCells.Find(p => p.id == index);
            pNode.transform.SetAsLastSibling();
            // Waypoints are each path cell's world position converted into the collectible cell's
            // local space, in path order, followed by the reference position chosen by the X index
            // of the last path tile.
            List<Vector3> wayPoints = new List<Vector3>();
            foreach (var tile in path)
            {
                var cell = view.cellsView.Cells.Find(n => n.id == tile);
                wayPoints.Add(pNode.transform.InverseTransformPoint(cell.transform.position));
            }
            wayPoints.Add(pNode.transform.InverseTransformPoint(view.refPositions[Utility.XIndexFromId(path[path.Count - 1], 5)].position));

            // The returned time is used as the delay of the completion coroutine, so the
            // completion step runs when the movement is due to end.
            float time = Utility.MoveThrough(COROUTINES_MANAGER_NAME, pNode.collectibleImage.gameObject, wayPoints, view.Collectible_speed);
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, OnPathAnimComplete(Utility.XIndexFromId(path[path.Count - 1], 5), time, pNode));
        }

        IEnumerator OnPathAnimComplete(int index, float delay, CollectibleCellView pNode)
        {
            yield return new WaitForSeconds(delay);
            // Shows a "+1" effect at the reference position and keeps it for later destruction,
            // hides the moved collectible image, and releases its place in the shared counter.
            spawnedObjects.Add(CoinAnimator.ShowTextFloatEffect(view.refPositions[index], "+1", 1f, null));
            pNode.collectibleImage.gameObject.SetActive(false);
            _count--;
            // The last animation to finish enables the button unless a purchase is in progress;
            // OnGameResume only clears the flag and does not enable it.
            if (_count == 0 && !view.purchaseInProgress)
            {
                toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME_META_GAME_BTN, true));
            }
        }

        private void OnBingo(int cardId)
        {
            // Every card mediator receives the signal; only the card it names reacts.
            if (view.id == cardId)
            {
                BingoResult bingoResult = resultsModel.resultForCard(cardId);
                // For each pattern this bingo formed, its anticipation highlights are removed from
                // the view and its indices from the result. Then the pattern's highlight, named by
                // type followed by id (type "X" and id 3 give "X3"), is turned on.
                foreach (Pattern pattern in bingoResult.bingoPatternsFormed)
                {
                    int patternId = pattern.patternId;
                    List<int> anticipatoryIndicesForPattern = bingoResult.getAnticipationIndicesForPatternId(patternId);
                    foreach (int anticipatoryIndex in anticipatoryIndicesForPattern)
                    {
                        RemoveBingoAnticipationHighlight.Dispatch(new BingoAnticipationVO(cardId, anticipatoryIndex));
                    }
                    // Removal runs from the end so that no entry is skipped if this is the same
                    // list that removeAnticipationIndex shrinks.
                    for (int i = anticipatoryIndicesForPattern.Count - 1; i >= 0; i--)
                    {
                        bingoResult.removeAnticipationIndex(patternId, anticipatoryIndicesForPattern[i]);
                    }

                    view.EnableHighlightByName(pattern.patternType + pattern.patternId);
                }
            }
        }

        private void PlayBingoAnimation(int cardId, int bingoCount)
        {
            if (cardId != view.id)
                return;

            VBLog.LeaveBreadcrumb("[CardMediator]: PlayBingoAnimation: Card: " + cardId + ", Bingo: " + bingoCount);

            commonGameObjectRefs.GetAudioController().PlaySound("Fanfare", false);
            UpdateBingoCountForCard(cardId, bingoCount);
            string callTypeAnalytics;
            // 0 is a bonus bingo, and 1 to 3 are single, double and triple. Any other count,
            // including counts above 3, plays the mega animation and reports "mega" to analytics.
            switch (bingoCount)
            {
                case 0:
                    PlayAnimationOnBingo("BonusBingo", "BonusBingo");
                    callTypeAnalytics = "bonus";
                    break;
                case 1:
                    PlayAnimationOnBingo("SingleBingo", "Bingo");
                    callTypeAnalytics = "single";
                    break;
                case 2:
                    PlayAnimationOnBingo("DoubleBingo", "DoubleBingo");
                    callTypeAnalytics = "double";
                    break;
                case 3:
                    PlayAnimationOnBingo("TripleBingo", "TripleBingo");
                    callTypeAnalytics = "triple";
                    break;
                default:
                    PlayAnimationOnBingo("MegaBingo", "MegaBingo");
                    callTypeAnalytics = "mega";
                    break;
            }
            VbAnalyticsVO vbAnalyticsVO = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.Bingo, callTypeAnalytics);
            VbSendAnalytics.Dispatch(vbAnalyticsVO);

        }

        private void PlayAnimationOnBingo(string animName, string audioClipName)
        {
            // Loads the named animation under this mediator's transform, then plays the vocal
            // clip, whose name can differ from the animation's (a single bingo plays "Bingo").
            ReferenceCache.instance.gameObjectRefs.GetAnimationManager().LoadAnimation(animName, this.transform, null, 1f, 2.1f);
            commonGameObjectRefs.GetAudioController().PlayVocal(audioClipName);
        }

        private void UpdateBingoCountForCard(int cardId, int bingos)
        {
            // Slot 0 counts bonus bingos; slots 1 to 4 mark the current tier. A count above 4 is
            // clamped to 4, slots 1 to bingos-1 are cleared, and slot bingos is set to 1, so the
            // list needs at least five entries. Example: bingos 6 becomes 4, slots 1 to 3 are set
            // to 0 and slot 4 to 1; bingos 0 raises slot 0 by one.
            List<int> bingoCounts = view.cardsModel.GetBingoCountDataForCard(cardId);
            if (bingos == 0)
            {
                bingoCounts[0] += 1;
            }
            else
            {
                bingos = bingos > 4 ? 4 : bingos;
                for (int i = 1; bingos > 0 && i < bingos; i++)
                {
                    bingoCounts[i] = 0;
                }

                bingoCounts[bingos] = 1;
            }
        }

        private void OnGamePause(ENUM_PAUSE_TYPE type)
        {
            // The purchase flag on the view keeps the last finished path animation from enabling
            // the meta game button.
            if (type == ENUM_PAUSE_TYPE.PURCHASING)
                view.purchaseInProgress = true;
        }

        private void OnGameResume(ENUM_PAUSE_TYPE type)
        {
            if (type == ENUM_PAUSE_TYPE.PURCHASING)
                view.purchaseInProgress = false;
        }


        public override void Cleanup()
        {
            try
            {
                // The path animation manager is removed first, then every listener, including
                // those added only in PathFinder games. Errors are logged instead of thrown, and
                // base Cleanup runs in finally either way.
                CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
                onBingo.RemoveListener(OnBingo);
                OnPlayBingoAnimation.RemoveListener(PlayBingoAnimation);
                pauseGameSignal.RemoveListener(OnGamePause);
                resumeGameSignal.RemoveListener(OnGameResume);
                onShowMainGame.RemoveListener(OnShowMainGameScreen);
                onCardsReady.RemoveListener(OnCardsReady);
                onValidDaub.RemoveListener(OnValidDaub);
                callerPauseStateUpdate.RemoveListener(OnCallerPauseStateUpdate);
                ClearSpawnedObjects();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[CardMediator]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
        
    }
}
