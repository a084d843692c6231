/*
 * Runs the single-daub (eagle) powerup. When cards are ready, it shows or hides the view's button.
 * A press pauses the game with the PURCHASING type and disables main-game input, then either uses
 * the free powerup at once or sends analytics and asks the purchase service to buy one. A free use
 * or a successful purchase requests guaranteed-daub data from the network service and dispatches
 * it through updateGuaranteedDaub. After the guaranteed balls list updates, the view plays its
 * animation and the daub is applied; after the matching valid daub, the game resumes. Two
 * listeners are added for a single step and remove themselves, and the purchase-fail, cancel and
 * null-response paths restore the button, main-game input and the pause.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Its lifetime follows the scene mediator base: OnInit wires the view and signals, and Cleanup
    /// undoes that wiring.
    /// </summary>
    public class SingleDaubBoostMediator : VBSceneMediator
    {
        private SingleDaubBoostView _view;
        
        [InjectAttribute] 
        public SingleDaubBoostView view
        {
            get => _view;
            set { _view = value; base.view = _view; }
        }

        [InjectAttribute] 
        private CommonGameObjectRefs commonGameObjectRefs;
        
        [InjectAttribute] 
        private IBingoBoostPurchaseService bingoBoostPurchaseService;
        
        [InjectAttribute] 
        private IContainerManager containerManager;
        
        [InjectAttribute] 
        private IVBNetworkService networkService;

        [InjectAttribute]
        public CallerModel callerModel { get; set; }

        [InjectAttribute]
        public BoostsModel boostsModel { get; set; }

        [InjectAttribute]
        public OnCardsReady cardsReadySignal { get; set; }

        [InjectAttribute]
        public OutOfBallsSignal outOfBallsSignal { get; set; }

        [InjectAttribute]
        public PlayerModel playerModel { get; set; }

        [InjectAttribute]
        public GameModel gameModel { get; set; }

        [InjectAttribute]
        public WildBallStartSignal wildBallStartSignal { get; set; }

        [InjectAttribute]
        public WildBallCompleteSignal wildBallCompleteSignal { get; set; }

        [InjectAttribute]
        public PauseGameSignal pauseGameSignal { get; set; }
        
        [InjectAttribute]
        public VbSendAnalytics vbSendAnalytics { get; set; }
        
        [InjectAttribute]
        public ResumeGameSignal resumeGameSignal { get; set; }

        [InjectAttribute]
        public OnGuaranteedDaubBallsListUpdated onGuaranteedDaubBallsListUpdated { get; set; }

        [InjectAttribute]
        public UpdateGuaranteedDaub updateGuaranteedDaub { get; set; }
        
        [InjectAttribute]
        private VBAudioController vbAudioController;

        [InjectAttribute]
        public SingleDaubBoostPurchasedSignal singleDaubBoostPurchasedSignal { get; set; }

        [InjectAttribute]
        public SingleDaubBoostCompleteSignal singleDaubBoostCompleteSignal { get; set; }
        
        [InjectAttribute]
        public ApplyGuaranteedDaub applyGuaranteedDaub { get; set; }
        
        [InjectAttribute]
        public ShowMainGameEaglePowerupFTUE showMainGameEaglePowerupFTUE { get; set; }
        
        [InjectAttribute] 
        public ToggleInteraction toggleInteraction { get; set; }
        
        /// <summary>
        /// This instance is handed to the view in OnInit, while the mediator's own checks and the
        /// purchase counter read boostsModel.
        /// </summary>
        [InjectAttribute]
        public BoostsModel boostModel { get; set; }

        [InjectAttribute]
        public OnValidDaub OnValidDaub { get; set; }

        public bool IsCreditsEnabled { get; private set; }

        /// <summary>
        /// Key under which this mediator's coroutines are started through CoroutineManager; Cleanup
        /// removes the manager under the same key.
        /// </summary>
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.SingleDaubBoostMediator";
        
        public override void OnInit()
        {
            base.OnInit();

            // Credits mode is read once here and given to the view before InitView, which uses it
            // to choose between the buy and buy-with-credit buttons.
            IsCreditsEnabled = containerManager.IsCreditsEnabled();
            view.IsCreditsEnabled = IsCreditsEnabled;
            
            view.boostsModel = boostModel;
            view.InitView();
            view.vbAudioController = vbAudioController;
            
            view.onSingleDaubBoostSelected.AddListener(OnSingleDaubBoostSelected);
            
            // Both wild ball signals flip the button's interactable state rather than setting it,
            // so the start and complete signals restore the original state only when they arrive
            // in pairs.
            wildBallStartSignal.AddListener(view.ToggleButtonInteractable);
            wildBallCompleteSignal.AddListener(view.ToggleButtonInteractable);
            
            outOfBallsSignal.AddListener(view.Hide);
            
            cardsReadySignal.AddListener(CardsReady);
            
            showMainGameEaglePowerupFTUE.AddListener(ShowFTUE);
        }

        public override void Cleanup()
        {
            CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
            view.onSingleDaubBoostSelected.RemoveListener(OnSingleDaubBoostSelected);
            wildBallStartSignal.RemoveListener(view.ToggleButtonInteractable);
            wildBallCompleteSignal.RemoveListener(view.ToggleButtonInteractable);
            outOfBallsSignal.RemoveListener(view.Hide);
            cardsReadySignal.RemoveListener(CardsReady);
            showMainGameEaglePowerupFTUE.RemoveListener(ShowFTUE);
            // OnValidDaub is removed here as well because its listener is only added after the
            // daub animation and may still be attached at cleanup.
            OnValidDaub.RemoveListener(SingleDaubSwitchCard);
            base.Cleanup();
        }

        
        private void CardsReady()
        {
            // On a reload into the main game with no ball left the panel stays hidden; every other
            // case goes to the availability check.
            if (gameModel.gameLoadState == GameLoadState.GameSavedReload)
            {
                if (gameModel.gameState == ENUM_GAME_STATE.MAIN_GAME && !callerModel.isBallAvailable())
                {
                    view.Hide();
                    return;
                }

                CheckEagleAvailability();
            }
            else
                CheckEagleAvailability();
        }

        private void CheckEagleAvailability()
        {
            // The button shows only for a player who is not a first-time user, is not due the free
            // powerup and has numberOfExtraBallsPurchased of 0; otherwise it is hidden. The FTUE
            // path shows it separately through ShowFTUE.
            if (!playerModel.IsFirstTimeUser && !playerModel.ShowFreeSingleDaubPU()
                                             && boostsModel.numberOfExtraBallsPurchased == 0)
                view.Show();
            else
                view.Hide();
        }

        private void ShowFTUE(FTUEDialogVO vo)
        {
            view.ShowWithFTUE();
        }
        
        
        /// <summary>
        /// The pause uses PURCHASING, and every exit path later resumes with that same type.
        /// </summary>
        private void OnSingleDaubBoostSelected()
        {
            pauseGameSignal.Dispatch(ENUM_PAUSE_TYPE.PURCHASING);
            toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, false));
            
            // When the free powerup is due, the click analytics and the purchase are skipped and
            // guaranteed-daub data is requested at once.
            if (playerModel.ShowFreeSingleDaubPU())
                GetSingleDaubSpinData();
            else //Fire event, state free single daub is off
            {
                containerManager.SendAnalyticSignal(
					new ButtonClickAnalyticSignal(containerManager.GetTokenBalance(),
						containerManager.GetCreditBalance(),
						gameModel.tlcName,
						gameModel.metagameType,
						gameModel.VBSessionID,
						"singledaub",
						"ingame"
				));
                
                VbAnalyticsVO vbAnalyticsVO = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.PowerupEagleClick);
                vbSendAnalytics.Dispatch(vbAnalyticsVO);
                
				containerManager.SendSingleDaubBoostPurchaseBeginEvent();
                // Success and cancel are handled in OnSingleDaubBoostPurchaseResult. The error
                // callback reports the failure and shows a dialog; when the dialog's OK is
                // pressed, it restores the button, main-game input and the pause.
                bingoBoostPurchaseService.QueryForSingleDaubPurchase(OnSingleDaubBoostPurchaseResult,
					(error) =>
				{
					containerManager.SendSingleDaubBoostPurchaseFailEvent(error);
                        containerManager.ShowMessageDialog("Purchase error",
                            "An error happened wile processing your purchase, please, try again later", "OK", () =>
                            {
                                VBLog.LeaveBreadcrumb($"[SingleDaubBoostMediator]: OnSingleDaubBoostSelected purchase failed");
                                view.SetButtonInteractable(true);
                                toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, true));
                                resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.PURCHASING);
                            });
				}
				);
            }
        }

        private void OnSingleDaubBoostPurchaseResult(bool result, PurchaseProductInfo productInfo)
        {
            if (result)
            {
				// Adds the price to the running singleDaubAmount, rounded to 2 decimals; for
				// example, 0.99 plus 1.99 gives 2.98. A null productInfo adds 0 here.
				gameModel.singleDaubAmount = Math.Round(gameModel.singleDaubAmount + (productInfo?.Price ?? 0d), 2);
				
                VBLog.LeaveBreadcrumb($"[SingleDaubBoostMediator]: OnSingleDaubBoostPurchaseResult: true");
                containerManager.SendSingleDaubBoostPurchaseSuccessEvent(productInfo.Id, 
					Convert.ToSingle(productInfo.Price), productInfo.TransactionId);
                
                GetSingleDaubSpinData();
                
                VbAnalyticsVO vbAnalyticsVO = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.PowerupEagle);
                vbSendAnalytics.Dispatch(vbAnalyticsVO);
            }
            else
            {
				// A cancel with no productInfo is reported with the id "Single daub" and a price
				// of 0.
				containerManager.SendSingleDaubBoostPurchaseCancelEvent(productInfo?.Id ?? "Single daub", 
					productInfo != null ?
						Convert.ToSingle(productInfo.Price) : 0);
				
                VBLog.LeaveBreadcrumb($"[SingleDaubBoostMediator]: OnSingleDaubBoostPurchaseResult: false");
                view.SetButtonInteractable(true);
                toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, true));
                resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.PURCHASING);
            }
        }

        private void GetSingleDaubSpinData()
        {
            // The spin parameters are built from the current bet per card.
            VBSpinParameters vbSpinParams = new VBSpinParameters(gameModel.betPerCard, 1);
            networkService.UseGuaranteedSingleDaub(vbSpinParams, OnSingleDaubBoostDataReceived);
        }
        
        private void OnSingleDaubBoostDataReceived(VBSpinResult spinResult)
        {
            try
            {
                if (spinResult != null)
                {
                    VBLog.LeaveBreadcrumb($"[SingleDaubBoostMediator]: OnSingleDaubBoostDataReceived: {JsonConvert.SerializeObject(spinResult)}");
                    // The view derives its Main and Idle animation names and its sound name from
                    // this count, so it is incremented before the animation plays.
                    boostsModel.numberOfSingleDaubsPurchased++;

                    if (playerModel.ShowFreeSingleDaubPU()) //free single daub, first FTUE
                        playerModel.IsFTUEEagleUsed = true;

                    // The listener is added before updateGuaranteedDaub is dispatched, so an
                    // update raised during that dispatch is still caught;
                    // OnGuaranteedDaubBallsUpdated removes it on its first call.
                    onGuaranteedDaubBallsListUpdated.AddListener(OnGuaranteedDaubBallsUpdated);
                    updateGuaranteedDaub.Dispatch(spinResult);
                    singleDaubBoostPurchasedSignal.Dispatch();
                }
                else
                {
                    // A null result resumes the game and makes the view button interactable again.
                    VBLog.LogHandledException(new Exception("[SingleDaubBoostMediator]: SingleDaubBoostData Response HasException"));
                    view.SetButtonInteractable(true);
                    toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, true));
                    resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.PURCHASING);
                }
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(
                    new LogException("[SingleDaubBoostMediator]: OnSingleDaubBoostDataReceived: Error", e));
            }
            
        }
        
        private void OnGuaranteedDaubBallsUpdated()
        {
            onGuaranteedDaubBallsListUpdated.RemoveListener(OnGuaranteedDaubBallsUpdated);
            // Plays the view's animation under COROUTINES_MANAGER_NAME; the view calls
            // OnSingleDaubAnimationComplete when it is done.
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, view.Play(OnSingleDaubAnimationComplete));
        }

        /// <summary>
        /// Listens for the next valid daub before dispatching applyGuaranteedDaub, so the daub that
        /// the dispatch produces can be observed.
        /// </summary>
        internal void OnSingleDaubAnimationComplete()
        {
            OnValidDaub.AddListener(SingleDaubSwitchCard);
            applyGuaranteedDaub.Dispatch(ENUM_DAUB_TYPE.SINGLEDAUB_BOOST);
        }

        /// <summary>
        /// Handles only the first OnValidDaub after the boost: the listener is removed whatever the
        /// daub type, and only a SINGLEDAUB_BOOST daub starts the finishing coroutine.
        /// </summary>
        public void SingleDaubSwitchCard(DaubVO vo)
        {
            if (vo.daubType == ENUM_DAUB_TYPE.SINGLEDAUB_BOOST)
                CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, OnPowerUpDaubCellComplete());
            
            OnValidDaub.RemoveListener(SingleDaubSwitchCard);
        }

        /// <summary>
        /// Waits 1.7 seconds after the daub, then signals completion and restores the button,
        /// main-game input and the PURCHASING pause.
        /// </summary>
        private IEnumerator OnPowerUpDaubCellComplete()
        {
            yield return new WaitForSeconds(1.7f);
            singleDaubBoostCompleteSignal.Dispatch();
            toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, true));
            view.SetButtonInteractable(true);
            resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.PURCHASING);
        }
    }
}
