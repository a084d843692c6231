/*
 * Connects the caller board view to the models and game signals. It daubs each called number and
 * keeps callerBoardModel.isViewActive in step with the board. On phone it forces the board open
 * for boosts, wild balls and out-of-balls, and closes it when they end. OnInit attaches listeners
 * that Cleanup removes under the same phone condition. After a saved-game reload,
 * OnStartAnimComplete restores the daubs from the model's called-ball list.
 */
using Zenject;
using System;
using com.norvedor.videobingo.zenject;
using System.Collections;
using UnityEngine;

namespace com.norvedor.videobingo
{
    public class CallerBoardMediator : VBSceneMediator
    {
        bool isRestoredView = false;
        CallerBoardView _view;

        /// <summary>
        /// The setter also hands the view to the base mediator, so base behaviour acts on the same
        /// object.
        /// </summary>
        [Inject]
        public CallerBoardView view
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        public ConfigModel configModel { get; set; }

        [Inject]
        public CallerBoardModel callerBoardModel { get; set; }

        [Inject]
        public CallerModel callerModel { get; set; }

        [Inject]
        public ToggleCallerBoard toggleCallerBoard { get; set; }

        [Inject]
        public OnBingoNumberCallSignal OnBingoNumberCallSignal { get; set; }

        [Inject]
        public SingleDaubBoostPurchasedSignal SingleDaubBoostPurchasedSignal { get; set; }

        [Inject]
        public SingleDaubBoostCompleteSignal SingleDaubBoostCompleteSignal { get; set; }

        [Inject]
        public ExtraDaubsBoostPurchasedSignal extraDaubsBoostPurchasedSignal { get; set; }

        [Inject]
        public ExtraDaubsBoostCompleteSignal extraDaubsBoostCompleteSignal { get; set; }

        [Inject]
        public WildBallStartSignal WildBallStartSignal { get; set; }

        [Inject]
        public WildBallCompleteSignal WildBallCompleteSignal { get; set; }

        [Inject]
        public OutOfBallsSignal OutOfBallsSignal { get; set; }

        [Inject]
        public OnCardsReady onCardsReady { get; set; }

        [Inject]
        public OnCallerBoardToggle OnCallerBoardToggle { get; set; }

        [Inject]
        public VbSendAnalytics sendAnalytics { get; set; }

        [Inject]
        public OnShowSwipeFTUE onShowSwipeFTUE { get; set; }

        [Inject]
        public ExtraBallsPurchasedSignal ExtraBallsPurchasedSignal { get; set; }

        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public IContainerManager containerManager { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            // isActive is copied from the model before InitView runs and before OnShow reports it.
            view.isActive = callerBoardModel.isViewActive;

            view.showCallerBoardSignal.AddListener(OnShowCallerBoard);
            view.OnStartAnimCompleteSignal.AddListener(OnStartAnimComplete);
            view.InitView();

            OnBingoNumberCallSignal.AddListener(OnBallCall);
            toggleCallerBoard.AddListener(view.ToggleBoardView);

            // These listeners are attached only on phone, matching the phone-only removal in
            // Cleanup.
            if (configModel.isPhone)
            {
                SingleDaubBoostPurchasedSignal.AddListener(ForceShowBoard);
                SingleDaubBoostCompleteSignal.AddListener(ForceHideBoard);
                extraDaubsBoostPurchasedSignal.AddListener(ForceShowBoard);
                extraDaubsBoostCompleteSignal.AddListener(ForceHideBoard);
                WildBallStartSignal.AddListener(ForceShowBoard);
                WildBallCompleteSignal.AddListener(ForceHideBoard);
                OutOfBallsSignal.AddListener(OnOutOfBalls);
                onCardsReady.AddListener(OnCardsReady);
                ExtraBallsPurchasedSignal.AddListener(ForceHideBoard);
            }

            OnShow(view.isActive);
        }

        /// <summary>
        /// Sends the button analytic only when the change came from ToggleBoardView, then clears
        /// that flag. Forced show and hide go through the view's ShowBoard and HideBoard, which
        /// dispatch this same signal, so the model tracks forced changes too.
        /// </summary>
        void OnShowCallerBoard(bool val)
        {
            if (view.callerBoardButtonIsClicked)
            {
                view.callerBoardButtonIsClicked = false;
                containerManager.SendAnalyticSignal(new ButtonClickAnalyticSignal(containerManager.GetTokenBalance(), containerManager.GetCreditBalance(),
                gameModel.tlcName, gameModel.metagameType, gameModel.VBSessionID, val == true ? "caller board" : "caller hide board", "ingame"));

            }
                callerBoardModel.isViewActive = val;
            OnShow(callerBoardModel.isViewActive);
        }

        /// <summary>
        /// Hides only a board that ForceShowBoard opened, so a board the player opened stays open.
        /// </summary>
        void ForceHideBoard()
        {
            if (callerBoardModel.isViewForcedOpen)
            {
                callerBoardModel.isViewForcedOpen = false;
                view.HideBoard();
            }
        }

        /// <summary>
        /// Forces the board open only when it is hidden, and records that so the matching
        /// ForceHideBoard can close it.
        /// </summary>
        void ForceShowBoard()
        {
            if (!view.isActive)
            {
                callerBoardModel.isViewForcedOpen = true;
                view.ShowBoard();
            }
        }

        protected override void OnResetView(ResetViewVO vo)
        {
            base.OnResetView(vo);
            // After a reset the board counts as forced open, so the next ForceHideBoard closes it.
            callerBoardModel.isViewForcedOpen = true;
        }

        public override void Cleanup()
        {
            try
            {
                view.showCallerBoardSignal.RemoveListener(OnShowCallerBoard);
                view.OnStartAnimCompleteSignal.RemoveListener(OnStartAnimComplete);
                OnBingoNumberCallSignal.RemoveListener(OnBallCall);
                toggleCallerBoard.RemoveListener(view.ToggleBoardView);
                if (configModel.isPhone)
                {
                    SingleDaubBoostPurchasedSignal.RemoveListener(ForceShowBoard);
                    SingleDaubBoostCompleteSignal.RemoveListener(ForceHideBoard);
                    extraDaubsBoostPurchasedSignal.RemoveListener(ForceShowBoard);
                    extraDaubsBoostCompleteSignal.RemoveListener(ForceHideBoard);
                    WildBallStartSignal.RemoveListener(ForceShowBoard);
                    WildBallCompleteSignal.RemoveListener(ForceHideBoard);
                    OutOfBallsSignal.RemoveListener(OnOutOfBalls);
                    onCardsReady.RemoveListener(OnCardsReady);
                    // This listener is added in OnCardsReady rather than OnInit, and is removed
                    // here along with the rest.
                    onShowSwipeFTUE.RemoveListener(OnFTUEHideCallerBoard);
                    ExtraBallsPurchasedSignal.RemoveListener(ForceHideBoard);
                }
                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[CallerBoardMediator]: Cleanup: Error", e));
            }
        }

        /// <summary>
        /// The reload path sets isRestoredView, which stops OnCardsReady from hiding the board that
        /// was restored.
        /// </summary>
        void OnStartAnimComplete(GameStartDataVO gameStartData)
        {
            if (gameStartData.gameLoadType == GameLoadState.GameSavedReload)
            {
                isRestoredView = true;
                RestoreCallerBoardView();
            }
            else
            {
                isRestoredView = false;
            }
        }

        void OnCardsReady()
        {
            if (!isRestoredView)
            {
                ForceHideBoard();
            }

            if (configModel.isPhone)
            {
                onShowSwipeFTUE.AddListener(OnFTUEHideCallerBoard);
            }
        }

        /// <summary>
        /// Detaches the FTUE hide listener before forcing the board open.
        /// </summary>
        void OnOutOfBalls()
        {
            if (configModel.isPhone)
            {
                onShowSwipeFTUE.RemoveListener(OnFTUEHideCallerBoard);
            }
            ForceShowBoard();
        }

        /// <summary>
        /// Bingo numbers are 1-based and cell indices 0-based, so number 75 daubs cell 74.
        /// </summary>
        void OnBallCall(BingoNumber bingoNumber)
        {
            view[bingoNumber.number - 1].Daub();
        }

        void OnFTUEHideCallerBoard() {
            view.HideBoard();
        }

        /// <summary>
        /// Runs on every state change, including at init. It sends the show-board analytics event
        /// whatever the state, then dispatches the state.
        /// </summary>
        void OnShow(bool state)
        {
            var vbAnalytics = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.BtnShowCallBoard);
            sendAnalytics.Dispatch(vbAnalytics);

            OnCallerBoardToggle.Dispatch(state);
        }

        /// <summary>
        /// Replays the board after a reload. The board is shown with a 0.1-second grow only if the
        /// model says it was active, and entries of zero or less in calledBalls are skipped.
        /// </summary>
        void RestoreCallerBoardView()
        {
            if (callerBoardModel.isViewActive)
            {
                view.ShowBoardAnim(0.1f);
            }
            for (int i = 0; i < callerModel.calledBalls.Count; i++)
            {
                var ball = callerModel.calledBalls[i];
                if (ball > 0)
                {
                    BingoNumber bingoNumber = Utility.NumberToBingoNumber(ball);
                    OnBallCall(bingoNumber);
                }
            }

            var coManager = "Default-Coroutine";
            CoroutineManager.StartCoroutine(coManager, OnRestoreCallerBoardView());
        }

        /// <summary>
        /// After 0.1 seconds, the length of the restore grow, re-announces the model's board state.
        /// </summary>
        IEnumerator OnRestoreCallerBoardView()
        {
            yield return new WaitForSeconds(0.1f);
            OnCallerBoardToggle.Dispatch(callerBoardModel.isViewActive);
        }
    }
}
