/*
 * Drives one racing character on the race map. On a new level it shows the crowd and, one second
 * later, places the character at its starting cell from the model's track data. When the movement
 * signal names this character, it plays the drink animation. It then walks the character cell by
 * cell with LeanTween from its from-position to its to-position, moving the map and collecting
 * token awards on the way. Reaching the last cell sends it to the finish line and updates the bet
 * meter; either way the movement-complete signal follows after delays. currentTile,
 * tileMovementCount and canMoveMap carry state between the tween callbacks.
 */
using System;
using com.first.common;
using Com.Rank.RALTERO.NetworkLog;
using SRF;
using UnityEngine;
using Spine;
using Spine.Unity;
using Zenject;

namespace com.norvedor.videobingo.meta.race
{
    public class RaceNPCMediator : VBSceneMediator
    {
        private RaceNPCView _view;

        /// <summary>
        /// Setting the view also hands it to the base mediator, so both refer to the same
        /// RaceNPCView.
        /// </summary>
        [Inject]
        public RaceNPCView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject] public ShowCoinAwardSignal showCoinAwardSignal { get; set; }
        [Inject] public StartNPCMovementSignal startNPCMovementSignal { get; set; }
        [Inject] public NPCMovementCompleteSignal npcMovementCompleteSignal { get; set; }
        [Inject] public MapMovementSignal mapMovemntSignal { get; set; }
        [Inject] public MetaRaceModel metaRaceModel { get; set; }
        [Inject] public OnUpdateBetMeterSignal updateBetMeterSignal { get; set; }
        [Inject] public MetaRaceAssetReferences raceAssets { get; set; }
        [Inject] public OnLoadNewLevelSignal onLoadNewLevelSignal{ get; set; }
        [Inject] public RaceCoinSpawnSignal coinSpawnSignal{ get; set; }
        [Inject] public RaceLevelCompletionSignal levelCompletionSignal{ get; set; }
        
        [Inject] VBAudioController vbAudioController { get; set; }
        
        /// <summary>
        /// Steps left in the current run. It drops by one for each finished tween.
        /// </summary>
        int tileMovementCount;
        /// <summary>
        /// Position the character is heading from. Position k sits on cells[k - 1] and 0 is the
        /// start point, so a tween to cells[currentTile] moves one step forward.
        /// </summary>
        int currentTile;
        /// <summary>
        /// Set only when the drink signal's flag is true. It gates the map movement and the running
        /// sound, and it is cleared when the run ends.
        /// </summary>
        bool canMoveMap;
        LTDescr tween;

        /// <summary>
        /// Name under which this mediator's coroutines are grouped in CoroutineManager. Cleanup
        /// removes the manager by the same name.
        /// </summary>
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.race.RaceNPCMediator";


        /// <summary>
        /// Subscribes to the load, movement and completion signals; Cleanup removes the same three.
        /// The character stays hidden until a level loads.
        /// </summary>
        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            startNPCMovementSignal.AddListener(StartNPCDrinkAnim);
            onLoadNewLevelSignal.AddListener(OnLoadNewLevel);
            levelCompletionSignal.AddListener(OnLevelComplete);
            view.HideNPC();
        }

        public void OnLoadNewLevel()
        {
            view.crowdAnim.gameObject.SetActive(true);
            view.UpdateNPCCurrentPosition(metaRaceModel.GetTrackDataForCharId(view.id).fromPositionIndex);
            // Placement happens one second later and is skipped when gameObject compares equal to
            // null.
            LeanTween.delayedCall(1.0f, () => {
                if (gameObject != null)
                {
                    SetNpcStartPosition();
                }
            });
        }

        public void OnLevelComplete(bool levelcommplete, int id)
        {
            PlayNPCAnim(view.crowdAnim, "Crowdstatic", false);
            view.crowdAnim.gameObject.SetActive(false);
        }

        /// <summary>
        /// Positions the character from its track data. A position equal to trackCol parks it at
        /// the start point and hides it. Position 0 idles it at the start point. Any other position
        /// idles it on cells[currentTile - 1]; for example, fromPositionIndex 3 places it on
        /// cells[2].
        /// </summary>
        private void SetNpcStartPosition()
        {
            view.ShowNPC();
            currentTile = metaRaceModel.GetTrackDataForCharId(view.id).fromPositionIndex;
            view.UpdateNPCCurrentPosition(currentTile);

            if (currentTile == metaRaceModel.currentLevelInfo.trackCol)
            {
                view.NPCAnim.transform.position = view.startPoint.position;
                view.HideNPC();
            }
            else if (currentTile == 0)
            {
                view.NPCAnim.transform.position = view.startPoint.position;
                PlayNPCAnim(view.NPCAnim, view.npcName + "_Idle", true);
            }
            else
            {
                view.NPCAnim.transform.position = view.raceTrackView.cells[currentTile - 1].transform.position;
                PlayNPCAnim(view.NPCAnim, view.npcName + "_Idle", true);
            }
        }

        /// <summary>
        /// Reacts only to the signal for this character's id. A true flag enables map movement and
        /// plays the fed sound. In both cases the collectible animation plays, and its completion
        /// starts the run.
        /// </summary>
        public void StartNPCDrinkAnim(int id, bool bol)
        {
            if (id == view.id)
            {
                if (bol)
                {
                    canMoveMap = true;
                    vbAudioController.PlaySound("SFX_Drinks_Fed", false);
                }

                view.ShowCollectibleAnim();
                PlayNPCAnim(view.collectibleAnim, view.juiceAnimName, false, OnNPCDrinkAnimComplete);
            }
        }

        /// <summary>
        /// Spine completion callback. It unsubscribes itself first so it fires once, resets the
        /// collectible to Idle, then starts the movement.
        /// </summary>
        void OnNPCDrinkAnimComplete(Spine.AnimationState state, int trackIndex, int loopCount)
        {
            state.Complete -= OnNPCDrinkAnimComplete;
            PlayNPCAnim(view.collectibleAnim, "Idle", false);
            InitializeNpcPosition();
        }


        /// <summary>
        /// Recomputes the start cell and step count from the track data: from 2 to 5 gives
        /// tileMovementCount 3. The running sound loops only when the map moves with this
        /// character.
        /// </summary>
        public void InitializeNpcPosition()
        {
            currentTile = metaRaceModel.GetTrackDataForCharId(view.id).fromPositionIndex;
            view.UpdateNPCCurrentPosition(currentTile);
            tileMovementCount = metaRaceModel.GetTrackDataForCharId(view.id).toPositionIndex -
                                metaRaceModel.GetTrackDataForCharId(view.id).fromPositionIndex;
            if (canMoveMap == true)
            {
                vbAudioController.PlaySound("SFX_NPC_Run", true);
            }

            StartNpcMovement();
        }

        /// <summary>
        /// Tweens this GameObject over one second to cells[currentTile]. The cell's world position
        /// is converted into the parent's local space because moveLocal works in local coordinates.
        /// </summary>
        private void StartNpcMovement()
        {
            PlayNPCAnim(view.NPCAnim, view.npcName + "_Run", true);
            tween = LeanTween.moveLocal(gameObject,
                    transform.parent.InverseTransformPoint(view.raceTrackView.cells[currentTile].transform.position),
                    1.0f)
                .setOnComplete(OnNPCMovementComplete);
        }

        /// <summary>
        /// Per-step callback. One step is used up and currentTile advances to the cell just
        /// reached. With steps left it chains another tween and, if canMoveMap is set, moves the
        /// map. On the last step the map moves once more and the run sound stops. A character whose
        /// currentTile equals cells.Count goes on to the finish line. Others idle, reset their
        /// counters and dispatch completion 1.5 seconds later.
        /// </summary>
        private void OnNPCMovementComplete()
        {
            tileMovementCount--;
            currentTile++;
            // The award check runs after currentTile is advanced, so the coin column is compared
            // with the cell just reached.
            ShowTokenAward();
            view.UpdateNPCCurrentPosition(currentTile);

            if (tileMovementCount > 0)
            {
                StartNpcMovement();
                if (canMoveMap == true)
                {
                    mapMovemntSignal.Dispatch();
                }
            }
            else
            {
                if (canMoveMap == true)
                {
                    mapMovemntSignal.Dispatch();
                    vbAudioController.StopSound("SFX_NPC_Run", true);
                }

                canMoveMap = false;
                if (currentTile == view.raceTrackView.cells.Count)
                {
                    MoveNPCFinishLine();
                }
                else
                {
                    PlayNPCAnim(view.NPCAnim, view.npcName + "_Idle", true);
                    tileMovementCount = 0;
                    currentTile = 0;
                    RemoveTween();
                    CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, DispatchCompleteSignal());
                }
            }
        }

        /// <summary>
        /// Awards only when there is a previous coin position and a TOKEN award exists, and only if
        /// that coin lies in this character's row at the cell reached. It then shows the award
        /// there and spawns the next coin at its new row and column.
        /// </summary>
        private void ShowTokenAward()
        {
            if (metaRaceModel.coinInfo.prevPosition != null &&
                metaRaceModel.HasTokenAwardOfType(E_META_TOKEN_AWARD_TYPE.TOKEN))
            {
                CoinInfo coinInfo = metaRaceModel.coinInfo;

                if (coinInfo.prevPosition.row == view.rowId && currentTile == coinInfo.prevPosition.col)
                {
                    showCoinAwardSignal.Dispatch(coinInfo.prevPosition.row, coinInfo.prevPosition.col);
                    coinSpawnSignal.Dispatch(coinInfo.nextPosition.row, coinInfo.nextPosition.col);
                }
            }
        }

        /// <summary>
        /// Final one-second tween from the last cell to the finish point, again converted to
        /// parent-local coordinates.
        /// </summary>
        private void MoveNPCFinishLine()
        {
            PlayNPCAnim(view.NPCAnim, view.npcName + "_Run", true);
            tween = LeanTween.moveLocal(gameObject, transform.parent.InverseTransformPoint(view.finishPoint.position),
                1.0f).setOnComplete(() => { OnNPCReachedFinishLine(); });
        }

        /// <summary>
        /// Plays the finish sound, the finish animation and the looping crowd animation. It then
        /// clears the counters and the tween, and returns to idle 0.833 seconds later.
        /// </summary>
        private void OnNPCReachedFinishLine()
        {
            vbAudioController.PlaySound(view.npcFinishSound, false);
            PlayNPCAnim(view.NPCAnim, view.npcName + "_Finish", false);
            PlayNPCAnim(view.crowdAnim, "Crowdanimation", true);

            tileMovementCount = 0;
            currentTile = 0;
            RemoveTween();
            LeanTween.delayedCall(0.833f, () => { OnNPCFinishAnimComplete(); });
        }

        /// <summary>
        /// Hides the character. 1.25 seconds later the bet meter updates for this id, and 1.5
        /// seconds after that movement-complete is dispatched, about 3.6 seconds after reaching the
        /// line in total.
        /// </summary>
        private void OnNPCFinishAnimComplete()
        {
            PlayNPCAnim(view.NPCAnim, view.npcName + "_Idle", true);
            view.HideNPC();
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ShowSequence());
        }

        private System.Collections.IEnumerator ShowSequence()
        {
            yield return  new WaitForSeconds(1.25f);
            updateBetMeterSignal.Dispatch(view.id, true);
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, DispatchCompleteSignal());

        }

        private System.Collections.IEnumerator DispatchCompleteSignal()
        {
            yield return new WaitForSeconds(1.5f);
            npcMovementCompleteSignal.Dispatch();
        }

        /// <summary>
        /// A null skeleton is ignored. All tracks are cleared before track 0 is set, so any earlier
        /// animation on that skeleton stops.
        /// </summary>
        private void PlayNPCAnim(SkeletonAnimation skeletonAnimation, string animName, bool loop, Spine.AnimationState.CompleteDelegate callback = null)
        {
            if (skeletonAnimation != null)
            {
                skeletonAnimation.state.ClearTracks();
                if (callback != null)
                {
                    // The handler is subscribed to Complete once; the handler itself removes it
                    // when it fires.
                    skeletonAnimation.state.Complete -= callback;
                    skeletonAnimation.state.Complete += callback;
                }

                skeletonAnimation.state.SetAnimation(0, animName, loop);
            }
        }

        /// <summary>
        /// Runs only when a tween is stored and its id is not negative. It then cancels every
        /// LeanTween tween on this GameObject, not just the stored one.
        /// </summary>
        private void RemoveTween()
        {
            if (tween != null && tween.id > -1)
            {
                LeanTween.cancel(gameObject);
                tween = null;
            }
        }
        /// <summary>
        /// Removes the listeners added in OnInit, the coroutine manager and any tween. Errors are
        /// logged, and the base cleanup still runs through finally.
        /// </summary>
        public override void Cleanup()
        {
            try
            {
                levelCompletionSignal.RemoveListener(OnLevelComplete);
                startNPCMovementSignal.RemoveListener(StartNPCDrinkAnim);
                onLoadNewLevelSignal.RemoveListener(OnLoadNewLevel);
                CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
                RemoveTween();
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[RaceNPCMediator]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
