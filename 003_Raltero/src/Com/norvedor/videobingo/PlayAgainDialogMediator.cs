/*
 * Runs the end-of-round results dialog. OnInit wires the sub-views and the continue button, and it
 * caches the token HUD for the current device type. OnLoad fills boosts and payouts from the
 * dialog data. For a winner it plays a coin fly-and-count animation whose callback shows the
 * continue button and updates the token balance. For a non-winner it checks for the free-round
 * popup straight away. Either way the game state becomes PLAY_AGAIN_DIALOG. Continue can first
 * wait for a share dialog. It then closes the dialog, sends a main-game screen analytics event,
 * and either auto-opens the metagame or dispatches the play-bingo signal.
 */
using com.norvedor.videobingo.meta;
using com.norvedor.videobingo.zenject;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace com.norvedor.videobingo
{
    public class PlayAgainDialogMediator : DialogSceneViewMediator
    {
        [Inject]
        public PlayAgainDialogView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }


        [Inject] CommonGameObjectRefs commonGameObjectRefs;
        [Inject] public ConfigModel configModel { get; set; }
        [Inject] public PlayerModel playerModel { get; set; }
        [Inject] public OnClickPlayBingo onClickPlayBingo { get; set; }
        [Inject] public UpdateTokenBalanceSignal updateTokenBalanceSignal { get; set; }
        [Inject] public ProgressionModel progressionModel { get; set; }
        [Inject] public GameModel gameModel { get; set; }
        [Inject] public VbSendAnalytics VbSendAnalytics { get; set; }
        [Inject] public INodeProgressionModel nodeProgressionModel { get; set; }
        [Inject] public IMetaGameModel metaGameModel { get; set; }
        
        [Inject] private IContainerManager     containerManager;
        [Inject] private DialogManager         dialogManager;

        private PlayAgainDialogView _view = null;

        /// <summary>
        /// Holds the dialog data's CoinBalance for a winning round. Both the animation and the
        /// balance update signal use it.
        /// </summary>
        private long winnings;

        private HUDTokenView tokenView;

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
           
            view.isMetaGameActive = progressionModel.isMetaGameActive;
            
            view.boostsView.Init();
            view.boostsView.UIObjectId = UIConstants.MAIN_GAME_RESULTS_BOOSTS_PANEL;
            
            view.continueBtn.onClick.AddListener(OnClickContinue);

            // This HUD view supplies the balance text the animation counts on. When the new
            // toolbar is off, it also supplies the fly target.
            tokenView = commonGameObjectRefs.GetHUDTokenView(ConfigModel.DeviceType);

            view.payoutsView.Init();
            view.freeRoundCompleteView.Init();

        }

        public override void Cleanup()
        {
            // The base cleanup runs before the listener is removed, and view is still read
            // afterwards.
            base.Cleanup();
            view.continueBtn.onClick.RemoveListener(OnClickContinue);
            
        }

        bool CanAutoOpenMetaGame()
        {
            // The result is true only when the player is new to the metagame or the node model
            // allows auto-open, the metagame is active, and the player is not a first-time user. A
            // completed metagame then forces false. The first-time flag is cleared only after the
            // result is computed. So a first-time user gets false on this call and is no longer
            // marked first-time on later calls.
            var result = (playerModel.IsUserNewToMetagame || nodeProgressionModel.CanAutoOpenMetagame()      ) && !(!progressionModel.isMetaGameActive || playerModel.IsFirstTimeUser);
            if(metaGameModel!=null && metaGameModel.isMetaGameComplete){
                result = false;
            }
            if(playerModel.IsFirstTimeUser)
            {
                playerModel.IsFirstTimeUser = false;
            }
            return result;
        }

        void OnClickContinue()
        {
            TryToShareAndContinue();
        }

        void TryToShareAndContinue()
        {
            // Sharing waits only when the share toggle is both visible and switched on.
            // WaitOnDialogue runs as a coroutine and calls DoneShare when it finishes. Otherwise
            // DoneShare runs at once.
            if (view.BtnShare.IsActive() && view.BtnShare.isOn)
            { 
                StartCoroutine(containerManager.WaitOnDialogue(WaitDialogueType.SHARE, (DoneShare)));
            }
            else
            {
                DoneShare();
            }
        }

        void DoneShare()
        {
            ContinueWithGame();
        }

        void ContinueWithGame()
        {
            commonGameObjectRefs.GetAudioController().PlaySound("Click");
            // The dialog is closed before the analytics event is sent and before navigation
            // starts.
            dialogManager.RemoveCurrent();
            VbAnalyticsVO vbAnalyticsVO = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.ScreenMainGame,false, Utility.TimeStamp());
            VbSendAnalytics.Dispatch(vbAnalyticsVO);
            if (CanAutoOpenMetaGame())
            {
                playerModel.IsFirstTimeUser = false;
                commonGameObjectRefs.GetScreenTransition().DoAutoOpenMetagame(new GameOverDataVO(configModel.isPhone, true, 1, 2));
            }
            else
            {
                onClickPlayBingo.Dispatch();
            }
        }

        protected override void OnLoad()
        {
            base.OnLoad();
            view.boostsView.UpdateStateFromModel();
            view.payoutsView.UpdatePayoutResult(view.dialogVO.BingoPayouts);

            if (view.dialogVO.IsWinner)
            {
                winnings = view.dialogVO.CoinBalance;
                
                if(configModel.IsNewToolbarActive){
                    
                    // The target is given as fractions of the root canvas size, measured from its
                    // lower-left corner.
                    Vector2 screenPos = new Vector2(0.12f, 0.97f);

                    //if we take the screen coin position
                    RectTransform root = commonGameObjectRefs.GetRoot().GetComponent<RectTransform>();
                    // The fractions are converted to an offset from the root's centre. For a 1000
                    // by 2000 root, x = 120 - 500 = -380 and y = 1940 - 1000 = 940.
                    Vector2 rootAnchorPos = new Vector2(screenPos.x * root.sizeDelta.x - (root.sizeDelta.x * 0.5f), screenPos.y * root.sizeDelta.y - (root.sizeDelta.y  * 0.5f));

                    // The offset is treated as a point in the view parent's local space and
                    // converted to world space for the animation's end point.
                    Vector2 position = view.transform.parent.TransformPoint(rootAnchorPos);

                    PlayFlyCoinAnim(view.coinAnimStartMarker.transform, position);
                }
                else{
                    PlayFlyCoinAnim(view.coinAnimStartMarker.transform, tokenView._CoinFlyToMarker.position);
                }
            }
            else
            {
                ShowFreeGameCompletePopup();
            }

            gameModel.gameState = ENUM_GAME_STATE.PLAY_AGAIN_DIALOG;
        }

        private void PlayFlyCoinAnim(Transform startMarker, Vector2 endPosition)
        {
            // The animation is passed the current balance and that balance plus the winnings. For
            // example, 500 tokens and 200 winnings give 700. Both values are cast to ulong for the
            // call.
            long prevBalance = playerModel.tokenBalance + winnings;

            CoinAnimator.CoinCountRunnerWithFlyAnim((ulong)playerModel.tokenBalance, (ulong)prevBalance, tokenView._TxtTokenBalance, view.coinObj, startMarker, endPosition, OnCoinFlyAnimComplete, 1, 0.25f);
        }

        private void OnCoinFlyAnimComplete()
        {
            // When the view is gone, the UI steps are skipped, but the balance update below is
            // still dispatched.
            if (view != null)
            {
                ShowFreeGameCompletePopup();
                view.ShowContinueButton(true);
            }

            updateTokenBalanceSignal.Dispatch(winnings, true);
        }

        private void ShowFreeGameCompletePopup()
        {
            // The popup appears only during a free-round session and only while the view still
            // exists.
            if(playerModel.IsFreeRoundSession() && view != null )
            {
                    view.freeRoundCompleteView.ShowFreeRoundPopup();
            }
        }
    }
}
