/*
 * Keeps a meta-game progression button in step with game state. It shows collectible counts or a
 * progress bar, hides or disables the button around first-time-user flows and ball calls, and
 * opens the meta game with analytics on click. Every signal listener is added in OnInit only when
 * progressionModel.isMetaGameActive is true, and Cleanup removes them under the same check, so
 * that flag must not change between the two. Count updates arrive through UpdateCollectibleCount
 * or OnUpdateProgressionData and end in the view's text and fill.
 */
using com.norvedor.videobingo.meta;
using com.norvedor.videobingo.zenject;
using Zenject;

namespace com.norvedor.videobingo
{
    public class ProgressionPanelMediator : VBSceneMediator
    {
        /// <summary>
        /// In-progress text cached from the game model whenever a button option arrives. While the
        /// current node is unlocked, the progress-bar path shows it in place of the count.
        /// </summary>
        private string _infoMessage = "";

        ProgressionPanelView _view;
        [Inject] CommonGameObjectRefs commonGameObjectRefs;

        [Inject]
        public ProgressionPanelView view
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
        public GameModel gameModel { get; set; }

        [Inject]
        public PlayerModel playerModel { get; set; }

        [Inject]
        public OnMetaGameProgressUpdate OnMetaGameProgressUpdate { get; set; }
        [Inject]
        public UpdateCollectibleCount UpdateCollectibleCount { get; set; }
        [Inject]
        public StartBallCallerSignal StartBallCallerSignal { get; set; }
        [Inject]
        public ProgressionModel progressionModel { get; set; }
        [Inject]
        public CollectionsModel collectionModel { get; set; }
        [Inject]
        public OnShowWagerScreen onShowWagerScreen { get; set; }
        [Inject] 
        public OnShowMainGame onShowMainGame { get; set; }
        [Inject]
        public UpdateMetagameButtonOption metaGameBtnOption { get; set; }
        [Inject]
        public OnRollOutAllBalls onRollOutAllBalls { get; set; }
        [Inject]
        public OutOfBallsSignal outOfBallsSignal { get; set; }
        [Inject]
        public INodeProgressionModel nodeProgressionModel { get; set; }
        [Inject]
        public IMetaGameModel metaGameModel { get; set; }
        [Inject]
        public OnUpdateProgressionData onUpdateProgressionData { get; set; }
        [Inject]
        public VbSendAnalytics VbSendAnalytics { get; set; }
        [Inject]
        public FreeRoundOptionSelectedSignal freeRoundOptionSelectedSignal { get; set; }
        [Inject]
        public IContainerManager containerManager { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            // Resetting the option before InitView makes the view start from the plain count text
            // rather than the progress-bar format.
            view.btnOption = E_Metagame_Button_Options.Default;
            view.InitView();
            if (progressionModel.isMetaGameActive)
            {
                OnMetaGameProgressUpdate.AddListener(onMetaProgression);
                UpdateCollectibleCount.AddListener(OnUpdateProgressionCollectibleCount);
                StartBallCallerSignal.AddListener(OnStartBallCall);
                onShowWagerScreen.AddListener(OnShowWagerScreen);
                onShowMainGame.AddListener(OnShowWagerScreen);
                metaGameBtnOption.AddListener(OnMetagameBtnOptionReceived);
                onRollOutAllBalls.AddListener(OnAllBallsRollOut);
                outOfBallsSignal.AddListener(OnOutOfBalls);
                view.ShowMetaGameSignal.AddListener(OnShowMetaGame);
                onUpdateProgressionData.AddListener(OnUpdateProgression);
                freeRoundOptionSelectedSignal.AddListener(OnFreeRoundSelected);
                // The stored option is applied at once when it is not Default, so a panel created
                // after the option signal still gets the right visibility and info text.
                view.btnOption = gameModel.GetMetagameBtnType();
                if (view.btnOption != E_Metagame_Button_Options.Default) {
                    OnMetagameBtnOptionReceived(view.btnOption);
                }
                OnUpdateProgressionCollectibleCount(collectionModel.GetCollectiblesCount(), collectionModel.maxRequired);
            }
            // With the meta game inactive no listeners exist and the panel stays hidden.
            view.gameObject.SetActive(progressionModel.isMetaGameActive);
            view.ToggleView(progressionModel.isMetaGameActive);
        }

        /// <summary>
        /// Two panel variants exist, one with a progress bar and one without. The ProgressBar
        /// option shows only the one that has a bar and Normal only the one without, while Default
        /// leaves visibility untouched.
        /// </summary>
        private void UpdateMetagameBtnFromOption(E_Metagame_Button_Options option)
        {
            if(option == E_Metagame_Button_Options.ProgressBar)
            {
                view.gameObject.SetActive(view.progressBar != null);
            }
            else if(option == E_Metagame_Button_Options.Normal)
            {
                view.gameObject.SetActive(view.progressBar == null);
            }
        }


        void OnMetagameBtnOptionReceived(E_Metagame_Button_Options option)
        {
            view.btnOption = option;
            UpdateMetagameBtnFromOption(option);
            _infoMessage = gameModel.GetInProgressInfo();
        }

        void OnShowWagerScreen()
        {

            // Runs for both the wager screen and the main game. First-time users get the panel
            // hidden, and the wager-screen panel is also hidden during the TLC FTUE. Otherwise
            // visibility follows the current option, and during that FTUE the button is made
            // non-interactive.
            if ( playerModel.IsFirstTimeUser || (view.isWagerPanel && playerModel.IsTLCFtueActive) )
            {
                view.gameObject.SetActive(false);
            } else {
                UpdateMetagameBtnFromOption(view.btnOption);
                if (playerModel.IsTLCFtueActive) {
                    view.OnToggle(false);
                }
            }
        }

        void OnFreeRoundSelected()
        {
            if (view.isWagerPanel)
            {
                // On the wager panel the progression controls are hidden while the TLC FTUE runs
                // or a free round is selected, and shown otherwise; the main-game panel ignores
                // this signal.
                if (playerModel.IsTLCFtueActive || playerModel.IsFreeRoundSelected) 
                {
                    view.ToggleView(false);
                }
                else
                {
                    view.ToggleView(true);
                }
            }
        }

        private void OnStartBallCall( )
        {
            view.OnToggle(true);
        }

        void OnUpdateProgression()
        {
            OnUpdateProgressionCollectibleCount(collectionModel.GetCollectiblesCount(), collectionModel.maxRequired);
        }

        void OnUpdateProgressionCollectibleCount(int count, int required)
        {
            // Without the progress-bar option only the raw count is shown, or the counter panel is
            // hidden once the meta game is complete.
            if (view.btnOption != E_Metagame_Button_Options.ProgressBar) {
                if (!metaGameModel.isMetaGameComplete) {
                    view.SetCollectibleText(count.ToString());
                } else {
                    view.HideCounterPanel();
                }
            } else {
                string tempInfo = "";
                // When the actual-progress flag is off, an unlocked current node swaps the count
                // for the cached info text. A non-null sub-node status swaps in the sub-node's own
                // collectible count.
                if (nodeProgressionModel != null && !gameModel.metagameClientData.showActualProgress) {
                    if (nodeProgressionModel.IsCurrentNodeUnlocked()) {
                        tempInfo = _infoMessage;
                    }
                    if (nodeProgressionModel.SubNodeStatus != null)
                    {
                        count = nodeProgressionModel.GetSubNodeCollectibleCount();
                    }
                }
                
                if (metaGameModel != null && metaGameModel.isMetaGameComplete) {
                    tempInfo = "Completed!!!";
                }

                view.UpdateCount(count, required, gameModel.metagameClientData.showActualProgress, tempInfo);

                // Any info text empties the bar. Example: count 7, required 10 and no info give
                // "7/10" and a fill of 0.7. The fill uses this method's count, not the one the
                // view clamps to required.
                if (string.IsNullOrEmpty(tempInfo)) {
                    onMetaProgression(count, required);
                } else{
                    onMetaProgression(0, required);
                }
            }
        }

        void onMetaProgression( float collected, float required)
        {
            // Float division keeps fractions, so 3 of 10 gives 0.3 rather than the integer 0. When
            // the actual-progress flag is on, the bar is held at 0 whatever the counts.
            if (gameModel.metagameClientData.showActualProgress) {
                view.updateProgress(0);
            } else {
                view.updateProgress(collected /required);
            }
       }

        void OnAllBallsRollOut()
        {
            view.OnToggle(false);
        }

        void OnOutOfBalls()
        {
            // The button is re-enabled one second after the balls run out, through a LeanTween
            // delayed call.
            LeanTween.delayedCall(1.0f, () => { view.OnToggle(true); });
        }

        void OnShowMetaGame()
        {
            commonGameObjectRefs.GetScreenTransition().ShowMetaGame();
            // The click source sent with the analytics is "game_lobby" for the wager panel and
            // "ingame" otherwise, each paired with its own screen event.
            if (view.isWagerPanel) {
                containerManager.SendAnalyticSignal(new ButtonClickAnalyticSignal(containerManager.GetTokenBalance(), containerManager.GetCreditBalance(), gameModel.tlcName, gameModel.metagameType, gameModel.VBSessionID, "metagame", "game_lobby"));
                VbAnalyticsVO vo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.ScreenWager, false, Utility.TimeStamp());
                VbSendAnalytics.Dispatch(vo);
            } else {
                containerManager.SendAnalyticSignal(new ButtonClickAnalyticSignal(containerManager.GetTokenBalance(), containerManager.GetCreditBalance(), gameModel.tlcName, gameModel.metagameType, gameModel.VBSessionID, "metagame", "ingame"));
                VbAnalyticsVO vo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.ScreenMainGame, false, Utility.TimeStamp());
                VbSendAnalytics.Dispatch(vo);
            }
        }

        public override void Cleanup()
        {
            try
            {
                // Guarded by the same flag as OnInit, since listeners were only added when it was
                // true. The finally block runs the base cleanup even if removal throws.
                if (progressionModel.isMetaGameActive)
                {
                    OnMetaGameProgressUpdate.RemoveListener(onMetaProgression);
                    UpdateCollectibleCount.RemoveListener(OnUpdateProgressionCollectibleCount);
                    StartBallCallerSignal.RemoveListener(OnStartBallCall);
                    onShowWagerScreen.RemoveListener(OnShowWagerScreen);
                    onShowMainGame.RemoveListener(OnShowWagerScreen);
                    metaGameBtnOption.RemoveListener(OnMetagameBtnOptionReceived);
                    onRollOutAllBalls.RemoveListener(OnAllBallsRollOut);
                    outOfBallsSignal.RemoveListener(OnOutOfBalls);
                    view.ShowMetaGameSignal.RemoveListener(OnShowMetaGame);
                    onUpdateProgressionData.RemoveListener(OnUpdateProgression);
                    freeRoundOptionSelectedSignal.RemoveListener(OnFreeRoundSelected);
                }
                nodeProgressionModel = null;
                metaGameModel = null;
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[ProgressionPanelMediator]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }

    }
}
