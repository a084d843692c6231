/*
 * Builds the board layout and walks the character across it. A load signal activates the current
 * layout, fills the tiles from the model's tile state and stands the character on the level's
 * start tile. A movement signal turns the dice result into a step count, wrapping past the last
 * tile, and walks one tile per 1-second LeanTween move, each move's completion starting the next.
 * At the end the character idles, celebrates on house tiles and triggers the landed tile's award.
 * currentTile holds the character's 1-based tile between steps.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Zenject;
using com.norvedor.framework;
using Spine;
using UnityEngine;

namespace com.norvedor.videobingo.meta.diceBoard {

    public class DiceBoardLayoutMediator : VBMediator {

        private DiceBoardLayoutView _view;
        /// <summary>
        /// 1-based tile the character stands on: TileViews[currentTile - 1] is its view.
        /// </summary>
        private int currentTile;
        private int destinationTile;
        /// <summary>
        /// Steps left; each OnCharacterMovement call decrements it first, so exactly that many
        /// moves run.
        /// </summary>
        private int diceTileMovementCount;
        /// <summary>
        /// The move in progress; RemoveTween uses it to tell whether a move is active.
        /// </summary>
        private LTDescr tween;
        private List<DiceBoardTileData> metaGameDiceBoardTileData;
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.diceBoard.DiceBoardLayoutMediator";

        [Inject]
        public new DiceBoardLayoutView view {
            get {
                return _view;
            }
            set {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        public MetaDiceBoardAssets assetManager { get; set; }

        [Inject]
        public MetaDiceBoardModel diceBoardModel { get; set; }

        [Inject]
        public OnLoadNewBoardSignal onLoadNewBoardSignal { get; set; }

        [Inject]
        public ResetDiceBoardSignal resetDiceBoardSignal { get; set; }

        [Inject]
        public StartNPCMovement startNPCMovement { get; set; }

        public override void OnInit() {
            base.OnInit();
            view.InitView();
            onLoadNewBoardSignal.AddListener(OnLoadBoard);
            resetDiceBoardSignal.AddListener(OnResetLevel);
            startNPCMovement.AddListener(InitializeNPCPosition);
        }

        private void OnLoadBoard() {
            view.BoardId = diceBoardModel.GetCurrentBoardId();
            view.InitItemViews();
            // The tile data is loaded inside OnInitializeBoard, so it must run before
            // SetCharacterStartPosition indexes that data.
            OnInitializeBoard();
            SetCharacterStartPosition();
        }

        private void OnInitializeBoard() {
            foreach (KeyValuePair<int, BoardTileInfo> kvp in diceBoardModel.currentTilesState) {
                view[kvp.Key].InitItem(kvp.Value);
            }
            currentTile = diceBoardModel.currentLevelInfoState.startPosition;
            metaGameDiceBoardTileData = assetManager.References.LoadTileDataByLayoutId(view.BoardId);
        }

        private void SetCharacterStartPosition() {
            // Takes the x scale from the start tile's data and keeps the current y and z scale.
            view.NPCAnim.transform.localScale = new Vector3(metaGameDiceBoardTileData[currentTile - 1].xScale, view.NPCAnim.transform.localScale.y, view.NPCAnim.transform.localScale.z);
            view.NPCAnim.transform.position = view.TileViews[currentTile - 1].transform.position;
            SetNPCToIdleState(metaGameDiceBoardTileData[currentTile - 1].animType);
            // The start tile's item is hidden while the character stands on it.
            view.TileViews[currentTile - 1].ShowItem(false);
        }

        public void InitializeNPCPosition() {

            // Replaces the tile data loaded for the layout with the list from
            // DiceBoardTileDataList.
            metaGameDiceBoardTileData = assetManager.References.DiceBoardTileDataList();
            RemoveTween();
            // The tile being left shows its item again 1 s later.
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, WaitToShowItem(view.TileViews[currentTile - 1]));
            // Example with 20 tiles, from 18 to 3: destination 3 is below 18, so it becomes 23,
            // giving 5 steps to tiles 19, 20, 1, 2 and 3.
            destinationTile = diceBoardModel.currentDiceResult.toPosition % view.TileViews.Count;
            currentTile = diceBoardModel.currentDiceResult.fromPosition % view.TileViews.Count;

            if (destinationTile < currentTile) {
                destinationTile = destinationTile + view.TileViews.Count;
            }

            diceTileMovementCount = destinationTile - currentTile;
            OnCharacterMovement();
            CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_Walking", true);
        }

        IEnumerator WaitToShowItem(DiceBoardTileView diceBoardTileView) {

            yield return new WaitForSeconds(1f);
            diceBoardTileView.ShowItem(true);
        }

        private void OnCharacterMovement() {
            diceTileMovementCount--;
            if (diceTileMovementCount >= 0) {
                // When currentTile equals the tile count, the walk wraps: currentTile becomes 0
                // and the next move targets TileViews[0], tile 1.
                if (view.TileViews.Count > currentTile) {
                    StartCharacterMovement();
                }
                else {
                    currentTile = 0;
                    StartCharacterMovement();
                }
            }
            else {
                CommonReferenceCache.instance.gameObjectRefs.GetAudioController().StopSound("SFX_Walking");
                RemoveTween();
                // Only walk animations map to an idle pose; any other current animation is left as
                // it is.
                SetNPCToIdleState(view.curAnimtype);

                // Tile data is 0-based, so currentTile - 1 is the tile just reached. prevAnimtype
                // keeps the idle pose to restore after the celebration.
                if (metaGameDiceBoardTileData[currentTile - 1].IsHousePresent) {
                    view.prevAnimtype = view.curAnimtype;
                    PlayNpcCharacterAnimation(AnimType.Celebration);
                }
                else {
                    OnMovementComplete();
                }
                // The indexer is 1-based, so this is the same tile just reached.
                view[currentTile].ShowItem(false);
                view[currentTile].ShowAwardAnim();
            }
        }

        private void ShowCelebrationEffect() {
            GameObject celebrationEffectObject = Instantiate(assetManager.References.GetPrefabByName("PfCelebrateEffect"));
            celebrationEffectObject.transform.SetParent(view.NPCAnim.transform, false);
        }

        private void StartCharacterMovement() {
            // Moving onto tile 1 after a wrap always uses the front walk; other moves use the
            // target tile's animation type.
            if (currentTile == 0) {
                PlayNpcCharacterAnimation(AnimType.Front_Walk);
            }
            else {
                PlayNpcCharacterAnimation(metaGameDiceBoardTileData[currentTile].animType);
            }
            view.NPCAnim.transform.localScale = new Vector3(metaGameDiceBoardTileData[currentTile].xScale, view.NPCAnim.transform.localScale.y, view.NPCAnim.transform.localScale.z);
            // Each move's completion calls OnCharacterMovement, which chains the walk one tile at
            // a time.
            tween = LeanTween.move(view.NPCAnim.gameObject, view.TileViews[currentTile].transform.position, 1f).setOnComplete(() => { OnCharacterMovement(); });

            // Incremented after the move is queued, so currentTile already names the target tile
            // when the completion fires.
            currentTile++;
        }

        public void PlayNpcCharacterAnimation(AnimType animtype) {
            // Requesting the animation that is already current does nothing, so repeated walk
            // requests don't restart the loop.
            if (view.curAnimtype != animtype) {
                view.curAnimtype = animtype;
                view.NPCAnim.state.ClearTracks();
                switch (view.curAnimtype) {
                    case AnimType.Back_Walk:
                        PlayNPCAnim("back_walk", true);
                        break;
                    case AnimType.Front_Walk:
                        PlayNPCAnim("front_walk", true);
                        break;
                    case AnimType.Celebration:
                        PlayNPCAnim("celebration");
                        // The handler is attached to the track entry that SetAnimation just
                        // created on track 0.
                        view.NPCAnim.state.GetCurrent(0).Complete += OnCelebrateAnimDoneCallback;
                        break;
                    case AnimType.Idle_Back:
                        PlayNPCAnim("Idle_Back");
                        break;
                    case AnimType.Idle_Front:
                        PlayNPCAnim("Idle_Front");
                        break;
                }
            }
        }

        void OnCelebrateAnimDoneCallback(Spine.AnimationState state, int trackIndex, int loopCount) {
            // Detaching first keeps the handler from firing on a later completion of the same
            // entry.
            view.NPCAnim.state.GetCurrent(0).Complete -= OnCelebrateAnimDoneCallback;
            OnMovementComplete();
        }

        private void PlayNPCAnim(string animName, bool loop = false) {
            if (view.NPCAnim != null) {
                view.NPCAnim.state.SetAnimation(0, animName, loop);
            }
        }

        private void SetNPCToIdleState(AnimType animtype) {
            if (animtype == AnimType.Back_Walk) {
                PlayNpcCharacterAnimation(AnimType.Idle_Back);
            }
            else if (animtype == AnimType.Front_Walk) {
                PlayNpcCharacterAnimation(AnimType.Idle_Front);
            }
        }

        private void OnMovementComplete() {
            RemoveTween();
            if (view.curAnimtype == AnimType.Celebration) {
                // Returns from the celebration to the idle pose saved before it.
                PlayNpcCharacterAnimation(view.prevAnimtype);
            }
        }

        private void RemoveTween() {
            // Cancels every tween on the character's object, not only the stored one.
            if (tween != null && tween.id > -1) {
                LeanTween.cancel(view.NPCAnim.gameObject);
                tween = null;
            }
        }

        private void OnResetLevel() {
            view.UnloadBoard();
        }

        public override void Cleanup() {
            try {
                RemoveTween();
                CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
                onLoadNewBoardSignal.RemoveListener(OnLoadBoard);
                resetDiceBoardSignal.RemoveListener(OnResetLevel);
                startNPCMovement.RemoveListener(InitializeNPCPosition);
            }
            catch (Exception e) {
                VBLog.LogHandledException(new LogException("[DiceBoardLayoutMediator]: Cleanup: Error : ", e));
            }
            finally {
                base.Cleanup();
            }
        }
    }
}
