/*
 * Keeps the progressive jackpot panel in step with the bet and with the jackpot service. On init
 * it wires the popup button, shows the minimum qualifying bet, stores the game's total bet in the
 * jackpot config and sets the eligible or waiting status. It then starts a coroutine that
 * refreshes the payout labels at the end of every frame. Bet and card-count changes rewrite the
 * config's total bet and recheck status, and when the service reports its configs ready, the
 * minimum bet is shown again and the jackpot is set for the total bet. The coroutine stops on
 * disable and restarts on enable.
 */
using System;
using System.Collections;
using Between;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
    public class JackpotMediator : VBSceneMediator
    {
        [Inject]
        private IVBProgressiveJackpotService jackpotService;
        
        [Inject]
        private VBAudioController vbAudioController;

        private JackpotView _view;
        /// <summary>
        /// Handle for the refresh loop; null means no loop is running, which lets InitJackpotState
        /// start only one at a time.
        /// </summary>
        private Coroutine jackpotStateCoroutine;

        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public VBJackpotConfigModel vbJackpotConfig { get; set; }

        /// <summary>
        /// Named group in CoroutineManager for this mediator's coroutines, used to stop them on
        /// disable and to remove them in Cleanup.
        /// </summary>
        private const string PJVIEW_COROUTINE_MANAGER_NAME = "com.norvedor.videobingo.JackpotMediator";

        [Inject] public OnBetAmountChanged onBetAmountChanged { get; set; }
        [Inject] public OnCardsSelectionChanged onCardsSelectionChanged { get; set; }


        [Inject]
        public JackpotView view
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

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            view.vBAudioController = vbAudioController;
            view._BtnJackpotPopup.onClick.AddListener(OnJackpotPopupClick);
            view.UpdateMinBetAmount(GetMinBetAmount());
            // Stored before the status check, so the config already holds the current total bet
            // when isEligible is read.
            vbJackpotConfig.totalBetAmount = gameModel.GetTotalBet();
            UpdateJPServiceStatus();
            view.jackpotBingoCount = vbJackpotConfig.bingoCount;
            onBetAmountChanged.AddListener(OnBetAmountChanged);
            onCardsSelectionChanged.AddListener(OnCardsSelectionChanged);
            jackpotService.JackPotConfigReady.AddListener(JackPotConfigsReady);
            
            InitJackpotState();
        }

        public override void Cleanup()
        {
            try
            {
                // Removes this mediator's coroutine group before the listeners are unhooked.
                CoroutineManager.RemoveManager(PJVIEW_COROUTINE_MANAGER_NAME);
                view._BtnJackpotPopup.onClick.RemoveListener(OnJackpotPopupClick);
                onBetAmountChanged.RemoveListener(OnBetAmountChanged);
                onCardsSelectionChanged.RemoveListener(OnCardsSelectionChanged);
                // Checks that the service and its signal exist before removing the listener.
                if (jackpotService != null &&
                    jackpotService.JackPotConfigReady != null)
                {
                    jackpotService.JackPotConfigReady.RemoveListener(JackPotConfigsReady);
                }
                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[JackpotMediator]: Cleanup: Error", e));
            }
        }

        private void InitJackpotState()
        {
            if (jackpotStateCoroutine == null)
            {
                jackpotStateCoroutine = CoroutineManager.StartCoroutine(PJVIEW_COROUTINE_MANAGER_NAME, UpdateJackpotState());
            }
        }

        public override void OnEnable()
        {
            InitJackpotState();
        }

        public override void OnDisable()
        {
            CoroutineManager.StopAllCoroutines(PJVIEW_COROUTINE_MANAGER_NAME);
            // Clearing the handle lets the next OnEnable start a new loop through
            // InitJackpotState.
            jackpotStateCoroutine = null;
        }

        private long GetMinBetAmount()
        {
            return vbJackpotConfig.GetMinimumQualifyingBet();
        }

        private void OnBetAmountChanged(long amount)
        {
            // Both change handlers recompute the total from the game model rather than using the
            // value passed with the signal.
            vbJackpotConfig.totalBetAmount = gameModel.GetTotalBet();
            UpdateJPServiceStatus();
        }

        private void OnCardsSelectionChanged(int cardsSelected)
        {
            vbJackpotConfig.totalBetAmount = gameModel.GetTotalBet();
            UpdateJPServiceStatus();
        }

        private void OnJackpotPopupClick()
        {
            view.ShowJackpotPopup(true, vbJackpotConfig.isEligible);
        }

        private void JackPotConfigsReady()
        {
            view.UpdateMinBetAmount(GetMinBetAmount());
            // Sets the jackpot for the current total bet once configs arrive, then refreshes
            // status with the new minimum bet already shown.
            jackpotService.SetJackPot(gameModel.GetTotalBet());
            UpdateJPServiceStatus();
        }

        private IEnumerator UpdateJackpotState()
        {
            while (true)
            {
                // Loops until stopped; each pass waits for the end of the frame, so the labels
                // update once per frame.
                yield return new WaitForEndOfFrame();
                RefreshJackpotData();
            }
        }

        private void RefreshJackpotData()
        {
            if (vbJackpotConfig != null)
            {
                var isJackpotEnabled = vbJackpotConfig.IsJackpotServiceAvailable();
                // When the service is unavailable, the labels get 0 instead of a payout read from
                // the service.
                view.UpdateLabels(isJackpotEnabled ,isJackpotEnabled ? jackpotService.GetCurrentPayout() : 0);
            }
        }

        private void UpdateJPServiceStatus()
        {
            // An unavailable service shows a wait status and skips the label refresh; an available
            // one shows eligibility from the config and refreshes the labels at once rather than
            // waiting for the next frame.
            if (vbJackpotConfig.IsJackpotServiceAvailable())
            {
                view.SetStatus(vbJackpotConfig.isEligible);
                RefreshJackpotData();
            }
            else
            {
                view.SetWaitStatus();
            }
        }
    }
}
