/*
 * Connects the jackpot view to the jackpot service, the jackpot config and the game's pause,
 * resume, game over and bingo animation signals. OnInit copies config into the view and adds all
 * listeners; while enabled, a coroutine refreshes the labels and status badge at the end of each
 * frame. After each bingo animation, CheckForJackpotWin compares the total bingos with the
 * configured goal and claims at most once while a claim is pending. The claim callback pauses the
 * game and turns off input, then plays the win or re-arms the check, and CheckToResumeGame undoes
 * the pause once no dialog is open. Every coroutine is started under one CoroutineManager name, so
 * Cleanup removes them together.
 */
using Zenject;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace com.norvedor.videobingo
{
    public class ProgressiveJackPotGameMediator : VBSceneMediator
    {
        private ProgressiveJackPotGameView _view;

        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;

        [Inject]
        private IVBProgressiveJackpotService progressiveJackpotService;

        [Inject]
        private DialogManager dialogManager;

        [Inject]
        private VBAudioController vbAudioController;

        /// <summary>
        /// The line break matches the two-line name layout built in OnJackpotWon (first name, then
        /// initial).
        /// </summary>
        public const string DefaultPlayerName = "Guest\nPlayer";

        private const bool jackpotShouldShow = true;
        
        /// <summary>
        /// One key groups every coroutine this mediator starts, so that RemoveManager in Cleanup
        /// stops them all at once.
        /// </summary>
        private const string COROUTINE_MANAGER_NAME = "com.norvedor.videobingo.ProgressiveJackPotGameMediator";
        private Coroutine jackpotStateRoutine = null;

        /// <summary>
        /// The setter also assigns base.view, so the base mediator and this class work on the same
        /// view instance.
        /// </summary>
        [Inject]
        public new ProgressiveJackPotGameView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }   
        }

        [Inject]
        public VBJackpotConfigModel vbJackpotConfig { get; set; }
        
        [Inject]
        public BingoResultsModel resultsModel { get; set; }
        
        [Inject]
        public GameModel gameModel { get; set; }
        
        [Inject]
        public ConfigModel configModel { get; set; }
        
        [Inject]
        public PauseGameSignal pauseGameSignal { get; set; }
        
        [Inject]
        public ResumeGameSignal resumeGameSignal { get; set; }

        [Inject]
        public PlayGameOverAnimSignal gameOverSignal { get; set; }
        
        [Inject]
        public OnShowMainGame onShowMainGame { get; set; }

        [Inject]
        public JackpotWonSignal jackpotWonSignal { get; set; }
        
        [Inject]
        public ToggleInteraction toggleInteraction { get; set; }

        [Inject]
        public OnPlayBingoAnimation OnPlayBingoAnimation { get; set; }

        /// <summary>
        /// InitView must come before onPopupPanelClose.AddListener because the signal is created
        /// there, and vbAudioController must be set before the popup button can call
        /// ShowPopupPanel.
        /// </summary>
        public override void OnInit()
        {
            base.OnInit();

            view.InitView();

            view.vbAudioController = vbAudioController;

            view.onPopupPanelClose.AddListener(OnJackpotPopupClose);

            progressiveJackpotService.OnJackpotWon += OnJackpotWon;

            view._BtnJackpotPopup.onClick.AddListener(OnJackpotPopupClick);

            view.minBetAmount = vbJackpotConfig.GetMinimumQualifyingBet();
            view.jackpotBingoCount = vbJackpotConfig.bingoCount;

            UpdateJPServiceStatus();

            OnPlayBingoAnimation.AddListener(CheckForJackpotWin);
            onShowMainGame.AddListener(OnShowMainGame);
            resumeGameSignal.AddListener(OnResumeGame);
            gameOverSignal.AddListener(OnGameOverSignal);
        }

        /// <summary>
        /// Closing an open popup here dispatches onPopupPanelClose, which leads to a resume through
        /// OnJackpotPopupClose.
        /// </summary>
        private void OnGameOverSignal(GameOverDataVO vo)
        {
            if (view.IsJackpotPopupActive)
            {
                view.ShowJackpotPopup(false, vbJackpotConfig.isEligible);
            }
        }

        private void OnShowMainGame()
        {
            UpdateJPServiceStatus();
        }

        /// <summary>
        /// Every removal sits in one try, so an exception stops the removals after it; the
        /// exception is logged, and base.Cleanup still runs in finally.
        /// </summary>
        public override void Cleanup()
        {
            try
            {
                CoroutineManager.RemoveManager(COROUTINE_MANAGER_NAME);

                progressiveJackpotService.OnJackpotWon -= OnJackpotWon;
                OnPlayBingoAnimation.RemoveListener(CheckForJackpotWin);
                onShowMainGame.RemoveListener(OnShowMainGame);
                view._BtnJackpotPopup.onClick.RemoveListener(OnJackpotPopupClick);
                view.onPopupPanelClose.RemoveListener(OnJackpotPopupClose);

                resumeGameSignal.RemoveListener(OnResumeGame);
                gameOverSignal.RemoveListener(OnGameOverSignal);
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[ProgressiveJackPotGameMediator]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }

        /// <summary>
        /// The pause is sent before the popup opens; the matching resume comes from
        /// OnJackpotPopupClose when the popup closes.
        /// </summary>
        private void OnJackpotPopupClick()
        {
            pauseGameSignal.Dispatch(ENUM_PAUSE_TYPE.DIALOG);

            view.ShowJackpotPopup(true, vbJackpotConfig.isEligible);
        }

        private void OnJackpotPopupClose()
        {
            resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.DIALOG);
        }

        /// <summary>
        /// cardId and bingosForCard are not used; the game-wide total from resultsModel decides.
        /// Example: goal 10 and total 10 means unsubscribe, set hasWon and claim. A goal of 0 turns
        /// the check off.
        /// </summary>
        private void CheckForJackpotWin(int cardId, int bingosForCard)
        {
            if(!vbJackpotConfig.isEligible || vbJackpotConfig.hasWon)
            {
                return;
            }

            int bingoGoal = vbJackpotConfig.bingoCount;
            if (bingoGoal == 0) return;

            int bingoCount = resultsModel.GetTotalBingos();
            if(bingoCount >= bingoGoal)
            {
                // Unsubscribing and setting hasWon before the asynchronous claim keeps bingo
                // animations that play while the claim is pending from claiming again.
                OnPlayBingoAnimation.RemoveListener(CheckForJackpotWin);
                vbJackpotConfig.hasWon = true;

                progressiveJackpotService.ClaimProgressive(bingoCount, gameModel.gamePlayCounter, OnJackpotClaimed);
            }
        }

        /// <summary>
        /// The game is paused and main-game input is turned off for any claim result; on success the
        /// animation callback turns them back on, and on failure they are turned back on once no
        /// dialog is open, and the next bingo may claim again.
        /// </summary>
        private void OnJackpotClaimed(bool success, long tokens, string tier)
        {
            pauseGameSignal.Dispatch(ENUM_PAUSE_TYPE.DIALOG);
            this.toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, false));

            if(success)
            {
                long myWinnerValue = tokens;
                // The banner coroutine runs next to the full-screen jackpot animation; the game
                // resumes only when that animation calls OnJackpotAnimDone.
                CoroutineManager.StartCoroutine(COROUTINE_MANAGER_NAME, view.ShowMyJackpotWin(myWinnerValue));

                AnimationManager animationManager = ReferenceCache.instance.gameObjectRefs.GetAnimationManager();
                
                Text winValue = animationManager.LoadAnimation("JackpotAnimation", view._JackpotAnimMarker, OnJackpotAnimDone, 0.45f, 1.2f).GetComponentInChildren<Text>();
                if (winValue != null)
                {
                    // The amount text is written only if the loaded animation has a Text child.
                    winValue.text = Utility.FormatNumber((ulong)myWinnerValue);
                }
                commonGameObjectRefs.GetAudioController().PlaySound("SFX_Jackpot", false);
                
                // Winnings add to any earlier JackpotWinnings total instead of replacing it.
                resultsModel.JackpotWinnings += myWinnerValue;
                jackpotWonSignal.Dispatch(myWinnerValue, tier);
            }
            else
            {
                // Clearing hasWon and adding the listener again lets the next bingo animation
                // retry the claim, and it also lets OnJackpotWon show other players' wins again.
                vbJackpotConfig.hasWon = false;
                OnPlayBingoAnimation.AddListener(CheckForJackpotWin);
                CoroutineManager.StartCoroutine(COROUTINE_MANAGER_NAME, CheckToResumeGame());
            }
        }

        private void OnJackpotAnimDone()
        {
            CoroutineManager.StartCoroutine(COROUTINE_MANAGER_NAME, CheckToResumeGame());
        }

        /// <summary>
        /// Polls once per frame until no dialog is open, then turns on input and resumes, in that
        /// order.
        /// </summary>
        private IEnumerator CheckToResumeGame()
        {
            while(dialogManager.CurrentDialog != null)
            {
                yield return null;
            }

            this.toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, true));
            resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.DIALOG);
        }
        
        public void OnJackpotWon(WinnerConfiguration lastWinner, string jackpotType)
        {
            // Once this player has won (hasWon), other players' wins are no longer shown.
            if (lastWinner == null || vbJackpotConfig.hasWon) return;

            long value = lastWinner.Value;
            string winnerName = DefaultPlayerName;
            if (!string.IsNullOrEmpty(lastWinner.FirstName))
            {
                string firstName = lastWinner.FirstName;
                // Example: a nine-letter first name is cut to its first seven letters, and with
                // initial "R" the text becomes the seven letters, a newline and "R.".
                if (firstName.Length > 7)
                {
                    firstName = firstName.Substring(0, 7);
                }
                winnerName = firstName + "\n" + lastWinner.LastInitial + ".";
            }

            CoroutineManager.StartCoroutine(COROUTINE_MANAGER_NAME, view.ShowOtherJackpotWinner(value, winnerName, configModel.isPhone));
        }

        /// <summary>
        /// The handle is kept so that OnDisable can stop this one routine and leave the other
        /// coroutines under the same name running.
        /// </summary>
        public override void OnEnable()
        {
            jackpotStateRoutine = CoroutineManager.StartCoroutine(COROUTINE_MANAGER_NAME, UpdateJackpotState());
        }

        public override void OnDisable()
        {
            if (jackpotStateRoutine != null)
            {
                CoroutineManager.StopCoroutine(COROUTINE_MANAGER_NAME, jackpotStateRoutine);
                jackpotStateRoutine = null;
            }
        }

        /// <summary>
        /// Runs until stopped in OnDisable or removed in Cleanup. When the service is unavailable
        /// it passes 0 as tokens, which UpdateLabels does not use in that branch.
        /// </summary>
        IEnumerator UpdateJackpotState()
        {
            while (true)
            {
                yield return new WaitForEndOfFrame();

                if (vbJackpotConfig != null && this != null)
                {
                    bool available = vbJackpotConfig.IsJackpotServiceAvailable();

                    view.UpdateLabels(available,
                        (available) ? progressiveJackpotService.GetCurrentPayout() : 0);

                    UpdateJPServiceStatus();
                }
            }
        }

        /// <summary>
        /// An unavailable service always shows the waiting badge, whatever the eligibility; only an
        /// available service shows eligible or not eligible.
        /// </summary>
        void UpdateJPServiceStatus()
        {
            if (vbJackpotConfig.IsJackpotServiceAvailable())
            {
                view.SetEligibilityStatus(vbJackpotConfig.isEligible);
            }
            else
            {
                view.SetWaitStatus();
            }
        }

        /// <summary>
        /// While the popup is open, any resume is followed 0.1 s later by another DIALOG pause, so
        /// the game stays paused. On a normal close the flag is already flipped before
        /// onPopupPanelClose fires, so that resume is not undone.
        /// </summary>
        private void OnResumeGame(ENUM_PAUSE_TYPE pauseType)
        {
            if (view.IsJackpotPopupActive)
            {

                LeanTween.delayedCall(0.1f, () =>
                {
                    pauseGameSignal.Dispatch(ENUM_PAUSE_TYPE.DIALOG);
                });
            }
        }
    }
}
