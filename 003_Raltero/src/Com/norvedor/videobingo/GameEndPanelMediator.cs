/*
 * Drives the end-of-game panel shown when the player runs out of balls: it shows the panel and
 * runs a one-second countdown coroutine that decrements gameModel.gameEndRemainingTime and pushes
 * each value to the view. The mediator dispatches PlayGameOverAnimSignal, after hiding the panel,
 * in one of three ways: the countdown reaching zero, the Continue button, or the Menu button. The
 * pauseTimer flag is shared state: the boost, toggle and pause/resume handlers only flip it or
 * reset the count, and the coroutine skips decrementing while it is set. OnInit must run before
 * any signal fires, since it calls InitView and wires every listener.
 */
using System;
using System.Collections;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class GameEndPanelMediator : VBSceneMediator
    {
        private GameEndPanelView _view;

        /// <summary>
        /// The setter stores the typed view and also hands it to the base mediator, so base
        /// lifecycle calls and this class work on the same object.
        /// </summary>
        [Inject]
        new public GameEndPanelView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject] private CommonGameObjectRefs commonGameObjectRefs;

        [Inject] public ConfigModel configModel { get; set; }

        [Inject] public GameModel gameModel { get; set; }

        [Inject] public OutOfBallsSignal OutOfBallsSignal { get; set; }

        [Inject] public ToggleGameEndPanel ToggleGameEndPanel { get; set; }

        [Inject] public ToggleGameEndTimer toggleGameEndTimer { get; set; }

        [Inject] public PlayGameOverAnimSignal PlayGameOverAnimSignal { get; set; }

        [Inject] public ApplyGuaranteedDaub applyGuaranteedDaub { get; set; }

        [Inject] public PlayerModel playerModel { get; set; }

        [Inject] private IContainerManager containerManager;

        /// <summary>
        /// Assigned only when the new toolbar is off; EnableTokenPanel checks the same flag before
        /// touching it, so that guard must stay in step with the one in OnInit.
        /// </summary>
        private HUDTokenView _tokenView;

        /// <summary>
        /// While true, UpdateTimer still wakes once a second but skips the decrement, so the
        /// countdown freezes on its current value.
        /// </summary>
        public bool pauseTimer = false;

        /// <summary>
        /// Key for the countdown coroutine in CoroutineManager; the view uses the same string when
        /// it removes the manager during its own cleanup.
        /// </summary>
        private const string GAME_END_UPDATE_TIMER = "com.norvedor.videobingo.gameEndUpdateTimer";

        public override void OnInit()
        {
            base.OnInit();
            // InitView creates the view's signals, so it has to run before the listeners below are
            // attached.
            this.view.InitView();
            view.clickedContinueSignal.AddListener(this.OnClickContinue);
            view.clickedMenuSignal.AddListener(this.OnClickMenu);
            view.stopTimerSignal.AddListener(this.StopTimer);
            OutOfBallsSignal.AddListener(this.OnOutOfBalls);
            ToggleGameEndPanel.AddListener(ToggleGamePanel);
            toggleGameEndTimer.AddListener(this.ToggleGameEndTimer);
            applyGuaranteedDaub.AddListener(OnApplyGuaranteedDaub);
            // The panel starts hidden; OnOutOfBalls is what shows it.
            view.TogglePanel(false);

            // With the new toolbar active no token view is fetched, and EnableTokenPanel then does
            // nothing.
            if (!configModel.IsNewToolbarActive)
            {
                _tokenView = commonGameObjectRefs.GetHUDTokenView(ConfigModel.DeviceType);
            }
        }

        /// <summary>
        /// Applying the extra-daubs boost lets play continue, so the countdown is unpaused rather
        /// than stopped; other daub types leave the timer alone.
        /// </summary>
        private void OnApplyGuaranteedDaub(ENUM_DAUB_TYPE daubType)
        {
            if (daubType == ENUM_DAUB_TYPE.EXTRADAUBS_BOOST)
            {
                ToggleGameEndTimer(true);
            }
        }

        public override void Cleanup()
        {
            // Listener removal sits in try so a failure is only logged, while finally still runs
            // base.Cleanup.
            try
            {
                view.clickedContinueSignal.RemoveListener(this.OnClickContinue);
                view.clickedMenuSignal.RemoveListener(this.OnClickMenu);
                view.stopTimerSignal.RemoveListener(this.StopTimer);
                OutOfBallsSignal.RemoveListener(this.OnOutOfBalls);
                ToggleGameEndPanel.RemoveListener(this.ToggleGamePanel);
                toggleGameEndTimer.RemoveListener(this.ToggleGameEndTimer);
                applyGuaranteedDaub.RemoveListener(OnApplyGuaranteedDaub);
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[GameEndPanelMediator]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }

        }

        /// <summary>
        /// Called when the countdown timer has finished.
        /// Hides the end panel and plays the game over animation.
        /// </summary>
        private void OnGameEnd()
        {
            view.TogglePanel(false);
            // The timeout exit passes false as the second argument, like the Menu exit; only
            // Continue passes true.
            PlayGameOverAnimSignal.Dispatch(new GameOverDataVO(configModel.isPhone, false, 2f, GameOverExitType.TIME_OUT));
        }


        /// <summary>
        /// Listens for the signal sent when the player is out of balls.
        /// Show the end panel and the countdown timer.
        /// </summary>
        private void OnOutOfBalls()
        {
            view.TogglePanel(true);
            // StartTimer does not clear pauseTimer, so the countdown only moves if pauseTimer is
            // false, either never set or cleared by PauseTimer(false) since the last run ended.
            StartTimer();
            if (playerModel.IsFirstTimeUser)
            {
                // First-time users cannot choose Continue; only Menu or the timeout can end the
                // round for them.
                view.continueBtn.interactable = false;
            }
        }

        protected override void OnToggleInteraction(InteractionVO vo)
        {
            base.OnToggleInteraction(vo);
            // Reapplied after each interaction toggle, since the view's OnToggle sets Continue
            // from the toggle value, so the first-time-user lock survives the panel being
            // re-enabled.
            if (playerModel.IsFirstTimeUser)
            {
                view.continueBtn.interactable = false;
            }
        }

        private void ToggleGamePanel(bool val)
        {
            view.TogglePanel(val);
            ToggleGameEndTimer(val);
            // On non-phone layouts the token balance panel, hidden by OnResumeView while the end
            // panel is visible, is shown again when the panel closes.
            if (!val && !configModel.isPhone)
            {
                EnableTokenPanel(true);
            }
        }

        /// <summary>
        /// Input action for button "Play Again".
        /// </summary>
        private void OnClickContinue()
        {
            // Reports the Play Again click with the current token and credit balances before the
            // panel is hidden.
            containerManager.SendAnalyticSignal(new ButtonClickAnalyticSignal(containerManager.GetTokenBalance(),
                                                                containerManager.GetCreditBalance(), gameModel.tlcName,
                                                                gameModel.metagameType, gameModel.VBSessionID,
                                                                "playAgain", "ingame"));
            commonGameObjectRefs.GetAudioController().PlaySound("Click", false);
            view.TogglePanel(false);
            PlayGameOverAnimSignal.Dispatch(new GameOverDataVO(configModel.isPhone, true, 2f, GameOverExitType.PLAY_AGAIN));
        }

        /// <summary>
        /// Input action for button "Go to Menu".
        /// </summary>
        private void OnClickMenu()
        {
            containerManager.SendAnalyticSignal(new ButtonClickAnalyticSignal(containerManager.GetTokenBalance(),
                                                                containerManager.GetCreditBalance(), gameModel.tlcName,
                                                                gameModel.metagameType, gameModel.VBSessionID,
                                                                "menu", "ingame"));
            commonGameObjectRefs.GetAudioController().PlaySound("Click", false);
            view.TogglePanel(false);
            // Menu exit: same sound and hide as Continue, but dispatches the MENU exit type with
            // false as the second argument.
            PlayGameOverAnimSignal.Dispatch(new GameOverDataVO(configModel.isPhone, false, 2f, GameOverExitType.MENU));
        }

        private void ToggleGameEndTimer(bool canContinue)
        {
            // true only unpauses a countdown and does not start a coroutine; false resets the
            // count to 60 and stops the coroutine.
            if (canContinue)
            {
                PauseTimer(false);
            }
            else
            {
                StopTimer();
            }
        }

        protected override void OnPauseView()
        {
            base.OnPauseView();
            // Freezes the countdown while the view is paused; OnResumeView unpauses it.
            PauseTimer(true);
        }

        protected override void OnResumeView()
        {
            base.OnResumeView();
            // The token panel is hidden on resume only when the end panel is actually active on a
            // non-phone layout.
            if (view.gameObject.activeSelf && !configModel.isPhone)
            {
                EnableTokenPanel(false);
            }
            PauseTimer(false);
        }

        private void EnableTokenPanel(bool show)
        {
            if (!configModel.IsNewToolbarActive)
            {
                _tokenView.ShowTokenBalancePanel(show);
            }
        }


        /// <summary>
        /// Starts the coroutine that counts down the game end timer.
        /// </summary>
        public void StartTimer()
        {
            // Counts down from whatever gameEndRemainingTime holds; StopTimer puts it back to 60
            // for the next start.
            CoroutineManager.StartCoroutine(GAME_END_UPDATE_TIMER, UpdateTimer());
        }

        /// <summary>
        /// Coroutine for updating game end timer countdown.
        /// </summary>
        private IEnumerator UpdateTimer()
        {
            // Example from 3: decrement to 2 and wait, to 1 and wait, to 0 with no wait, then the
            // loop exits, so the view shows 0 just before the game ends. While paused the value
            // stays above zero and the loop only waits.
            while (gameModel.gameEndRemainingTime > 0)
            {

                if (!pauseTimer)
                {
                    // decrease the countdown by one second

                    gameModel.gameEndRemainingTime--;

                    view.UpdateCountdownText(gameModel.gameEndRemainingTime);
                }

                // Skipping the wait at zero makes the end follow the final decrement at once
                // instead of a second later.
                if (gameModel.gameEndRemainingTime > 0)
                {
                    yield return new WaitForSeconds(1);
                }
                

            }

            // Leaves pauseTimer set and, through StopTimer, restores 60 seconds before the panel
            // is hidden and the timeout game over is dispatched.
            PauseTimer(true);
            // Timer finished

            StopTimer();

            OnGameEnd();
        }

        public void PauseTimer(bool pause)
        {
            pauseTimer = pause;
        }

        public void StopTimer()
        {
            // 60 seconds is the count each new run starts from; the timeout path and both button
            // paths, through the view's stopTimerSignal, reset it here.
            gameModel.gameEndRemainingTime = 60;
            CoroutineManager.StopAllCoroutines(GAME_END_UPDATE_TIMER);
        }
    }
}
