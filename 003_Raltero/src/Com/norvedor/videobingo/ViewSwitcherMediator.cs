/*
 * Wires the ViewSwitcher to game signals and turns its swiping on or off for card readiness,
 * caller-board toggles, pause and resume, game over and all balls rolled out. The view's camera
 * and toggleInteraction are set before its InitView. Listeners on the view's own signals are added
 * only after InitView, because InitView creates those signals. Swiping generally needs at least
 * three selected cards. First-time users get extra one-shot listeners: swiping stays off until the
 * first valid daub, and the first swipe and swap each dispatch a tutorial completion signal.
 * OnSwipeStart and OnSwipeEnd bracket each card swap with analytics and a lock on the number board
 * button.
 */
using System;
using Zenject;
using UniRx;

namespace com.norvedor.videobingo
{
    public class ViewSwitcherMediator : VBSceneMediator
    {
        private ViewSwitcher _view;
        [Inject(Id = "VBMainCamera")]
        public UnityEngine.Camera vbMainCamera;

        [Inject]
        new public ViewSwitcher view {
            get => _view;
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        public PlayerModel playerModel { get; set; }
        [Inject] public OnCallerBoardToggle onCallerBoardToggle { get; set; }
        [Inject] public FTUESwipeCardsCompleteSignal fTUESwipeCardsCompleteSignal { get; set; }

        [Inject] public FTUESwapCardsCompleteSignal fTUESwapCardsCompleteSignal { get; set; }
        [Inject] public VbSendAnalytics VbSendAnalytics { get; set; }
        [Inject] public OnCardsReady onCardsReadySignal { get; set; }
        [Inject] public GameModel gameModel { get; set; }
        [Inject] public ToggleInteraction toggleInteraction { get; set; }
        [Inject] public GameOverSignal gameOverSignal { get; set; }
        [Inject] public OnValidDaub onValidDaub { get; set; }
        [Inject] public ToggleSwipe toggleSwipe { get; set; }
        [Inject] public PauseGameSignal pauseGameSignal { get; set; }

        [Inject] public ResumeGameSignal resumeGameSignal { get; set; }

        [Inject] public OnRollOutAllBalls onRollOutAllBalls { get; set; }

        [Inject] public IContainerManager containerManager { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            view.toggleInteraction = toggleInteraction;
            view.VBCamera = vbMainCamera;
            view.InitView();
            view.gameModel = gameModel;
            onCallerBoardToggle.AddListener(OnToggleCallerBoard);
            onCardsReadySignal.AddListener(CardsReady);
            gameOverSignal.AddListener(OnGameOver);
            pauseGameSignal.AddListener(this.OnPauseGame);
            resumeGameSignal.AddListener(this.OnResumeGame);
            onRollOutAllBalls.AddListener(this.OnRollOutAllBalls);

            if (playerModel.IsFirstTimeUser)
            {
                view.onSwapButtonClicked.AddListener(OnSwapCards);
                view.onSwipeComplete.AddListener(OnSwipeCards);
                onValidDaub.AddListener(this.OnValidDaub);
                toggleSwipe.AddListener(this.OnToggleSwipe);
            }

            view.OnSwipeStart = this.OnSwipeStart;
            view.OnSwipeEnd = this.OnSwipeEnd;
        }

        private void OnRollOutAllBalls()
        {
            this.DisableSwipe();
        }

        private void OnToggleSwipe(bool val)
        {
            // Enabling is limited by the card count, while disabling always works. For example,
            // with two cards selected, EnableSwipe still leaves swiping off.
            view.isSwipeEnabled = val ? gameModel.cardsSelected >= 3 : val;
        }

        public void DisableSwipe()
        {
            this.OnToggleSwipe(false);
        }

        public void EnableSwipe()
        {
            this.OnToggleSwipe(true);
        }

        /// <summary>
        /// The first valid daub for a first-time user turns swiping on without the card-count
        /// check. The listener then removes itself, so this happens only once.
        /// </summary>
        private void OnValidDaub(DaubVO vo)
        {
            if (playerModel.IsFirstTimeUser)
            {
                onValidDaub.RemoveListener(OnValidDaub);
                view.isSwipeEnabled = true;
            }
        }

        /// <summary>
        /// Clearing CanSwipe blocks new touches and the swap button until OnSwipeEnd restores it.
        /// </summary>
        private void OnSwipeStart()
        {
            containerManager.SendAnalyticSignal(new ButtonClickAnalyticSignal(containerManager.GetTokenBalance(),
                containerManager.GetCreditBalance(), gameModel.tlcName, gameModel.metagameType, gameModel.VBSessionID,
                "swap", "ingame"));
            view.CanSwipe = false;
            toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME_NUMBER_BOARD_BTN, false));
        }

        private void OnSwipeEnd()
        {
            toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME_NUMBER_BOARD_BTN, true));
            view.CanSwipe = true;
        }

        /// <summary>
        /// Fewer than three cards always disables swiping. Otherwise first-time users wait for a
        /// valid daub instead of getting swiping now.
        /// </summary>
        private void CardsReady()
        {
            if (gameModel.cardsSelected < 3)
            {
                view.isSwipeEnabled = false;
                return;
            }

            view.isSwipeEnabled = !playerModel.IsFirstTimeUser;
        }

        private void OnToggleCallerBoard(bool state)
        {
            view.OnCallerBoardToggle(state);
            // The tutorial flag turns swiping off after the view has handled the toggle.
            if (playerModel.DisableSwipeOnFTUE)
            {
                view.isSwipeEnabled = false;
            }
        }

        private void OnGameOver()
        {
            view.isSwipeEnabled = false;
        }

        public override void Cleanup()
        {
            try
            {
                onCallerBoardToggle.RemoveListener(OnToggleCallerBoard);
                onCardsReadySignal.RemoveListener(CardsReady);
                gameOverSignal.RemoveListener(OnGameOver);
                pauseGameSignal.RemoveListener(this.OnPauseGame);
                resumeGameSignal.RemoveListener(this.OnResumeGame);
                onRollOutAllBalls.RemoveListener(this.OnRollOutAllBalls);

                if (playerModel.IsFirstTimeUser)
                {
                    view.onSwapButtonClicked.RemoveListener(OnSwapCards);
                    view.onSwipeComplete.RemoveListener(OnSwipeCards);
                    onValidDaub.RemoveListener(this.OnValidDaub);
                    toggleSwipe.RemoveListener(this.OnToggleSwipe);
                }

                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[ViewSwitcherMediator]: Cleanup: Error", e));
            }
        }

        /// <summary>
        /// onSwipeComplete fires after both swipes and swap-button swaps. This handler detaches on
        /// its first call, so the tutorial signal is dispatched at most once.
        /// </summary>
        private void OnSwipeCards()
        {
            view.onSwipeComplete.RemoveListener(OnSwipeCards);
            if (playerModel.IsFirstTimeUser)
            {
                fTUESwipeCardsCompleteSignal.Dispatch();
                view.isSwipeEnabled = false;
            }
        }
        /// <summary>
        /// The switch-rows analytics event is sent on every swap press, while the tutorial signal
        /// and detach happen only for a first-time user.
        /// </summary>
        private void OnSwapCards()
        {
            if (playerModel.IsFirstTimeUser)
            {
                fTUESwapCardsCompleteSignal.Dispatch();
                view.onSwapButtonClicked.RemoveListener(OnSwapCards);
            }
            VbAnalyticsVO vbAnalyticsVO = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.BtnSwitchRows);
            VbSendAnalytics.Dispatch(vbAnalyticsVO);
        }

        private void OnResumeGame(ENUM_PAUSE_TYPE pauseType)
        {
            // Only purchasing, dialog and none pauses are handled. The layout button state is
            // restored, and swiping returns subject to the card count unless the tutorial flag
            // keeps it off.
            if (pauseType == ENUM_PAUSE_TYPE.PURCHASING || pauseType == ENUM_PAUSE_TYPE.DIALOG || pauseType == ENUM_PAUSE_TYPE.NONE)
            {
                this.view.UpdateViewSwitcherButtonState();
                
                if (this.playerModel.DisableSwipeOnFTUE)
                {
                    this.DisableSwipe();
                }
                else
                {
                    this.EnableSwipe();
                }
            }
        }

        private void OnPauseGame(ENUM_PAUSE_TYPE pauseType)
        {
            // Uses the same three pause types as OnResumeGame, so every pause that disables
            // swiping here has a matching resume path.
            if (pauseType == ENUM_PAUSE_TYPE.PURCHASING || pauseType == ENUM_PAUSE_TYPE.DIALOG || pauseType == ENUM_PAUSE_TYPE.NONE)
            {
                this.DisableSwipe();
            }
        }        
    }
}
