/*
 * Connects the bet-per-card panel's plus and minus buttons to an index into
 * configModel.betOptions. It picks a starting index on init and announces every change through
 * onBetAmountUpdate. The mediator never writes gameModel.betIndex itself: it reads it when
 * stepping and dispatches the new index. The shown amount comes back through onBetAmountChanged,
 * which is wired straight to the view. Every path (init, reset signal, first-time user, free
 * round, button clicks) ends in UpdateModel, so button interactivity is refreshed with each
 * dispatch.
 */
using System;
using Zenject;

namespace com.norvedor.videobingo
{
    public class BetPanelMediator : VBSceneMediator
    {
        private BetPanelView _view;
        [Inject] private ResetDefaultBetAmount resetDefaultBetAmount { get; set; }
        
        [Inject] private CommonGameObjectRefs commonGameObjectRefs { get; set; }
        
        [Inject] private IContainerManager containerManager { get; set; }

        /// <summary>
        /// The default bet aims at 5% of the token balance; GetAvailableBetIndex picks the option
        /// closest to that value.
        /// </summary>
        private const float DEFAULT_BET_PERCENT_OF_TOKEN_BALANCE = 0.05f;
        
        [Inject]
        public BetPanelView view
        {
            get => _view;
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
        public ConfigModel configModel { get; set; }
        [Inject]
        public ProgressionModel progressionModel { get; set; }
        
        [Inject] public OnBetAmountChanged onBetAmountChanged { get; set; }
        [Inject] public OnBetAmountUpdate onBetAmountUpdate { get; set; }
        [Inject] public HideLoadingScreenSignal hideLoadingScreen { get; set; }

        [Inject] public FreeRoundOptionSelectedSignal freeRoundOptionSelectedSignal { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            onBetAmountChanged.AddListener(view.OnBetAmountChanged);
            resetDefaultBetAmount.AddListener(SetDefaultBetAmount);
            hideLoadingScreen.AddListener(OnHideLoadingScreen);
            view.minusBtn.onClick.AddListener(OnBetAmountReduced);
            view.plusBtn.onClick.AddListener(OnBetAmountIncreased);

            // The free-round listener is added only when the meta game is active, while Cleanup
            // removes it either way.
            if (progressionModel.isMetaGameActive)
            {
                freeRoundOptionSelectedSignal.AddListener(OnFreeRoundSelected);
            }
            // An index of -1 means no bet has been chosen yet, so one is derived from the balance.
            // Otherwise the stored index is dispatched again so the buttons and listeners match
            // it.
            if (gameModel.betIndex == -1)
            {
                SetDefaultBetAmount();
                return;
            }
            UpdateModel(gameModel.betIndex);
        }

        /// <summary>
        /// Returns the index of the bet option nearest to 5% of the token balance. For example, a
        /// balance of 10000 gives 500; with options 100, 250, 500 and 1000 the differences are 400,
        /// 250, 0 and 500, so the result is 2. betOptions must hold at least one entry, because
        /// entry 0 is read before the loop.
        /// </summary>
        private int GetAvailableBetIndex()
        {
            long bucks = (long)(containerManager.GetTokenBalance() * DEFAULT_BET_PERCENT_OF_TOKEN_BALANCE);
            long minDiff = (long)(UnityEngine.Mathf.Abs(configModel.betOptions[0] - bucks));
            int idx = 0;

            for (int i = 1; i < configModel.betOptions.Count; i++)
            {
                long diff = (long)(UnityEngine.Mathf.Abs(configModel.betOptions[i] - bucks));
                // Using <= lets a later, higher option win a tie. With a target of 300 and options
                // 200 and 400, both differ by 100, so index 1 is returned.
                if (diff <= minDiff)
                {
                    minDiff = diff;
                    idx = i;
                }
            }
            return idx;
        }
        
        private void SetDefaultBetAmount()
        {
            int currentBetIndex = GetAvailableBetIndex();
            UpdateModel(currentBetIndex);
        }

        /// <summary>
        /// First-time users are put on the lowest bet once the loading screen hides, replacing any
        /// default chosen in OnInit.
        /// </summary>
        private void OnHideLoadingScreen()
        {
            if (playerModel.IsFirstTimeUser)
            {
                UpdateModel(0);
            }
        }

        /// <summary>
        /// The handler acts only when the player model reports a free round as selected. It moves
        /// to the free-round bet index and then switches the view to its locked free-round label.
        /// </summary>
        private void OnFreeRoundSelected()
        {
            if (playerModel.IsFreeRoundSelected)
            {
                UpdateModel(playerModel.FreeRoundBetIndex);
                view.ShowFreeGameUI();
            }
        }

        /// <summary>
        /// Button state is set before the dispatch, so listeners see buttons that already match the
        /// new index.
        /// </summary>
        private void UpdateModel(int currentBetIndex)
        {
            UpdateButtonState(currentBetIndex);
            onBetAmountUpdate.Dispatch(currentBetIndex);
        }

        private void UpdateButtonState(int currentBetIndex)
        {
            // With four options, index 0 disables minus and index 3 disables plus.
            view.minusBtn.interactable = currentBetIndex > 0;
            view.plusBtn.interactable = currentBetIndex < configModel.betOptions.Count - 1;

            // An enabled and selected free round locks both buttons whatever the index.
            if (playerModel.IsFreeRoundEnabled && playerModel.IsFreeRoundSelected)
            {
                view.minusBtn.interactable = false;
                view.plusBtn.interactable = false;
            }
        }

        /// <summary>
        /// At index 0 the unchanged index is still dispatched, with no sound.
        /// </summary>
        private void OnBetAmountReduced()
        {
            int currentBetIndex = gameModel.betIndex;
            if (currentBetIndex > 0)
            {
                currentBetIndex--;
                commonGameObjectRefs.GetAudioController().PlaySound("SFX_DecreaseBet", false);
            }
            UpdateModel(currentBetIndex);
        }

        private void OnBetAmountIncreased()
        {
            int currentBetIndex = gameModel.betIndex;
            // At the last index the unchanged index is dispatched again, with no sound.
            if (currentBetIndex < configModel.betOptions.Count - 1)
            {
                currentBetIndex++;
                commonGameObjectRefs.GetAudioController().PlaySound("SFX_IncreaseBet", false);
            }
            UpdateModel(currentBetIndex);
        }

        protected override void OnToggleInteraction(InteractionVO vo)
        {
            base.OnToggleInteraction(vo);
            // When interaction is turned back on, the index bounds and the free-round lock are
            // applied again, so an end button does not stay clickable.
            if (vo.value)
            {
                this.UpdateButtonState(gameModel.betIndex);
            }
        }

        /// <summary>
        /// The finally block makes base.Cleanup run even if removing a listener throws.
        /// </summary>
        public override void Cleanup()
        {
            try
            {
                onBetAmountChanged.RemoveListener(view.OnBetAmountChanged);
                resetDefaultBetAmount.RemoveListener(SetDefaultBetAmount);
                hideLoadingScreen.RemoveListener(OnHideLoadingScreen);
                view.minusBtn.onClick.RemoveListener(OnBetAmountReduced);
                view.plusBtn.onClick.RemoveListener(OnBetAmountIncreased);
                freeRoundOptionSelectedSignal.RemoveListener(OnFreeRoundSelected);
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[[BetPanelMediator]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
