/*
 * Runs the dice board flow that follows each processed spin result. A result either loads a fresh
 * board, when the model's level differs from the last level seen, or continues on the current
 * board. Either way, new players are shown first-time popups, a dice-tap acknowledgement is sent
 * if one is still needed, and then the board update is dispatched. The loadNewBoard and
 * currentLevelID fields link these steps, and the back-to-bingo and help buttons stay locked while
 * a board loads or a level reward is pending. Coroutines run under one named CoroutineManager
 * entry.
 */
using System;
using System.Collections;
using Zenject;
using com.norvedor.framework;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.diceBoard {


    public class DiceBoardGameMediator : VBSceneMediator {

        private DiceBoardGameView _view;
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.diceBoard.DiceBoardGameMediator";
        /// <summary>
        /// Set by ProcessSpinResult. ProcessDiceMetagame reads it to decide whether the board reset
        /// and load signals go out, and ContinueGamePlay reads it to decide whether to unlock the
        /// buttons.
        /// </summary>
        private bool loadNewBoard;
        /// <summary>
        /// Starts at -1, so the first spin result with level 1 differs from it and loads a board.
        /// </summary>
        private int currentLevelID = -1;

        [Inject]
        public new DiceBoardGameView view {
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
        public PlayerModel playerModel { get; set; }

        [Inject]
        public EnableUIInteraction enableUIInteraction { get; set; }

        [Inject]
        public ProcessDiceBoardSpinResult processResult { get; set; }

        [Inject]
        public OnLoadNewBoardSignal onLoadNewBoardSignal { get; set; }

        [Inject]
        public OnUpdateBoardSignal onUpdateBoardSignal { get; set; }

        [Inject]
        public ResetDiceBoardSignal resetDiceBoardSignal { get; set; }

        [Inject]
        public OnTLCCompleteSignal onTLCCompleteSignal { get; set; }

        [Inject]
        public ShowDialogSignal showDialogSignal { get; set; }

        [Inject]
        public DiceBoardLevelRewardClosed rewardPanelClosed { get; set; }

        [Inject]
        public ShowDiceBoardFtue showDiceBoardFtue { get; set; }

        [Inject]
        public HideDiceBoardFtue hideDiceBoardFtue { get; set; }

        [Inject]
        public OnRollCompleteSignal onRollCompleteSignal { get; set; }

        [Inject]
        public DiceBoardLevelCompletionSignal diceBoardLevelCompletionSignal { get; set; }

        [Inject]
        public SetTokenBalanceSignal setTokenBalanceSignal { get; set; }

        [Inject]
        public OnTapDiceACKSignal onTapDiceACKSignal { get; set; }

        [Inject]
        public MetaGameObjectRefs metaGameObjectRefs { get; set; }

        public override void OnInit() {
            base.OnInit();
            view.InitView();
            // The references come from the view's serialized asset list, so InitView must run
            // first; InstantiateBoardObject later reads BoardPrefab from them.
            assetManager.References = view.AssetList;
            assetManager.References.Init();
            processResult.AddListener(ProcessSpinResult);
            onRollCompleteSignal.AddListener(OnRollDiceComplete);
            enableUIInteraction.AddListener(OnEnableUIInteraction);
            // New players start with both buttons locked. They are unlocked on the new-board path
            // in ContinueGamePlay, in OnRollDiceComplete, or when the metagame is complete.
            if (playerModel.IsUserNewToMetagame) {
                metaGameObjectRefs.GetBackToBingoBtn().interactable = false;
                metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
            }
        }

        private void ProcessSpinResult() {
            if (!diceBoardModel.isMetaGameComplete) {

                // Example: currentLevelID -1 and model level 1 loads a board and stores 1. A later
                // result still at level 1 takes the else branch and stays on the same board.
                if(currentLevelID != 0 && currentLevelID != diceBoardModel.currentLevel) {
                    currentLevelID = diceBoardModel.currentLevel;
                    loadNewBoard = true;
                    CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, LoadDiceBoard(0));
                }
                else {
                    loadNewBoard = false;
                    CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ProcessDiceMetagame());
                }
            }
            else {
                // The metagame-complete path destroys the board and hides the loading screen
                // before showing the completion panel. The level info mediator hides its panel on
                // onTLCCompleteSignal.
                UnloadDiceBoard();
                view.LevelLoadScreenObject.SetActive(false);
                CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("MUSIC_Collection_Completion_Fanfare");
                onTLCCompleteSignal.Dispatch();
                DiceBoardObjectRefs.Instance.GetTLCCompletePanel().SetActive(true);
                metaGameObjectRefs.GetBackToBingoBtn().interactable = true;
                metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
            }
        }

        /// <summary>
        /// Shows the loading screen and locks the buttons, builds the board, waits delayInSec
        /// (ProcessSpinResult passes 0) and then starts ProcessDiceMetagame as a separate
        /// coroutine.
        /// </summary>
        IEnumerator LoadDiceBoard(float delayInSec) {

            view.LevelLoadScreenObject.SetActive(true);
            metaGameObjectRefs.GetBackToBingoBtn().interactable = false;
            metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
            InstantiateBoardObject();
            yield return new WaitForSeconds(delayInSec);
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ProcessDiceMetagame());
        }

        /// <summary>
        /// Any previous board is destroyed first, so at most one board instance hangs under the
        /// marker. SetParent with false makes it adopt the marker's local space before position and
        /// scale are reset.
        /// </summary>
        private void InstantiateBoardObject() {
            UnloadDiceBoard();
            view.boardObject = Instantiate(assetManager.References.BoardPrefab);
            view.boardObject.transform.SetParent(view.BoardObjectMarker, false);
            view.boardObject.transform.localPosition = Vector3.zero;
            view.boardObject.transform.localScale = Vector3.one; 
            view.boardObject.transform.SetAsLastSibling();
        }

        private void UnloadDiceBoard() {
            // The null check makes repeated unloads harmless. Clearing the reference keeps a
            // destroyed object from being reused.
            if (view.boardObject != null) {
                UnityEngine.Object.Destroy(view.boardObject);
                view.boardObject = null;
            }
        }

        IEnumerator ProcessDiceMetagame() {

            if (loadNewBoard) {

                view.LevelLoadScreenObject.SetActive(false);
                // Reset is dispatched before load. The layout listener deactivates every layout on
                // reset and activates the current one on load, and the level info listener clears
                // its data on reset and refills it on load.
                resetDiceBoardSignal.Dispatch();
                onLoadNewBoardSignal.Dispatch();
                yield return new WaitForSeconds(0.5f);

                // New players see the FTUE popup chain before the result is handled; other players
                // go straight to ProcessDiceResult.
                if (playerModel.IsUserNewToMetagame) {
                    ShowDiceBoardFTUEPopup();
                }
                else {
                    ProcessDiceResult(0);
                }
            }
            else {
                yield return new WaitForSeconds(0.5f);
                ProcessDiceResult(0);
            }
        }

        private void ShowDiceBoardFTUEPopup() {
            hideDiceBoardFtue.AddListener(OnDiceBoardFTUEPopupClosed);
            // The listener is added before the dispatch so the close is caught. Pre-increment
            // passes the new id: ftueId 0 shows popup 1.
            showDiceBoardFtue.Dispatch(++diceBoardModel.ftueId);
        }

        private void OnDiceBoardFTUEPopupClosed() {
            // Removing the listener first keeps it registered at most once. Starting from ftueId
            // 0, popups 1 to 4 are shown, and closing popup 4 moves on to ProcessDiceResult.
            hideDiceBoardFtue.RemoveListener(OnDiceBoardFTUEPopupClosed);

            if (diceBoardModel.ftueId < 4) {
                ShowDiceBoardFTUEPopup();
            }
            else {
                ProcessDiceResult();
            }
        }

        void ProcessDiceResult(float delay = 0.5f) {
            CheckForAcknowlegement();
        }

        void CheckForAcknowlegement() {
            // An acknowledgement is only involved when the save data records a dice tap and a
            // current result exists; otherwise play continues at once.
            if (diceBoardModel.saveData.isDiceTap && diceBoardModel.currentDiceResult != null) {
                if (!diceBoardModel.isAckCall) {
                    SendAckCall();
                }
                else {
                    Debug.LogWarning(" check   ::   startPositionFromACK = " + diceBoardModel.startPositionFromACK + "  ==   topos = " + diceBoardModel.currentDiceResult.toPosition);
                    // Once an acknowledgement has been sent, play continues only if the
                    // acknowledged start position matches the result's target. Example: toPosition
                    // 12 and startPositionFromACK 12 continues, while 9 sends another
                    // acknowledgement.
                    if (diceBoardModel.startPositionFromACK == diceBoardModel.currentDiceResult.toPosition) {
                        diceBoardModel.isAckCall = false;
                        ContinueGamePlay();
                    }
                    else {
                        SendAckCall();
                    }
                }
            }
            else {
                diceBoardModel.isAckCall = false;
                ContinueGamePlay();
            }
        }

        void SendAckCall() {
            // After 0.5 s the flag is set before the dispatch. The next CheckForAcknowlegement
            // then takes the compare branch instead of sending again straight away.
            LeanTween.delayedCall(0.5f, delegate () {
                diceBoardModel.isAckCall = true;
                onTapDiceACKSignal.Dispatch(true);
            });

        }

        void ContinueGamePlay() {

            // The buttons are unlocked here only on the new-board path. On the same-board path
            // they keep their state until OnRollDiceComplete.
            if (loadNewBoard) {
                metaGameObjectRefs.GetBackToBingoBtn().interactable = true;
                metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
            }

            // Stored before the board update so OnRollDiceComplete can later choose between the
            // reward panel and a plain balance update.
            diceBoardModel.isLevelComplete = diceBoardModel.HasTokenAwardOfType(E_META_TOKEN_AWARD_TYPE.LEVEL_COMPLETE);
            onUpdateBoardSignal.Dispatch();
        }

        private void OnRollDiceComplete() {
            if (diceBoardModel.isLevelComplete) {
                // On a level completion the buttons stay locked, and the reward panel opens after
                // 1 s.
                LeanTween.delayedCall(1f, delegate () {
                    HandleLevelRewardPanel();
                });
            }
            else {
                // A zero award balance skips the balance signal.
                if (diceBoardModel.awardTokenBalance != 0) {
                    setTokenBalanceSignal.Dispatch(diceBoardModel.awardTokenBalance, false);
                }
                metaGameObjectRefs.GetBackToBingoBtn().interactable = true;
                metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
            }
        }

        private void HandleLevelRewardPanel() {
            // The reward value combines the result's current level with the LEVEL_COMPLETE payout
            // from the model's payout table.
            MetaDiceBoardRewardVO rewardVO = new MetaDiceBoardRewardVO(diceBoardModel.resultVO.GetCurrentLevel(), diceBoardModel.AwardPayouts[E_META_TOKEN_AWARD_TYPE.LEVEL_COMPLETE]);
            showDialogSignal.Dispatch(rewardVO, view.RewardDialog);
            rewardPanelClosed.AddListener(OnLevelRewardPanelClosed);

            if (diceBoardModel.awardTokenBalance != 0) {
                setTokenBalanceSignal.Dispatch(diceBoardModel.awardTokenBalance, false);
            }
        }

        private void OnLevelRewardPanelClosed() {
            // Removes itself so one reward close is handled once. It clears the acknowledgement
            // flag before dispatching level completion.
            rewardPanelClosed.RemoveListener(OnLevelRewardPanelClosed);
            diceBoardModel.isAckCall = false;
            diceBoardLevelCompletionSignal.Dispatch(false);

            // The loading screen reappears 0.5 s later. It is hidden again by ProcessDiceMetagame
            // on the next new board or by the metagame-complete path.
            LeanTween.delayedCall(0.5f, delegate () {
                view.LevelLoadScreenObject.SetActive(true);
            });
        }

        public void OnEnableUIInteraction(bool enable) {
            // Only true has an effect here: both buttons are locked. False leaves them as they
            // are.
            if (enable) {
                metaGameObjectRefs.GetBackToBingoBtn().interactable = false;
                metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
            }
        }

        public override void Cleanup() {
            // Removes all five listeners, including the FTUE and reward-close ones that may not
            // currently be registered. Failures are logged, and base.Cleanup runs in finally
            // either way.
            try {
                processResult.RemoveListener(ProcessSpinResult);
                onRollCompleteSignal.RemoveListener(OnRollDiceComplete);
                enableUIInteraction.RemoveListener(OnEnableUIInteraction);
                rewardPanelClosed.RemoveListener(OnLevelRewardPanelClosed);
                hideDiceBoardFtue.RemoveListener(OnDiceBoardFTUEPopupClosed);
            }
            catch (Exception e) {
                VBLog.LogHandledException(new LogException("[DiceBoardGameMediator]: Cleanup: Error : ", e));
            }
            finally {
                base.Cleanup();
            }
        }
    }
}
