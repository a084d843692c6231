/*
 * Runs the in-game purchase of extra balls. An out-of-balls signal shows the offer. Choosing it
 * pauses the game with the PURCHASING pause type, blocks main-game input and queries the purchase
 * service. A successful purchase records the price, asks the network service for extra-ball spin
 * data, and pushes that spin into the balls list. Once the list reports an update, the view plays
 * its animation, and when the animation completes three balls are added to the caller and the
 * caller restarts. The purchase-error, cancel and empty-spin paths each re-enable the button,
 * restore input and resume the PURCHASING pause.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class ExtraBallsBoostMediator : VBSceneMediator
    {
        ExtraBallsBoostView _view;
        [Inject]
        public ExtraBallsBoostView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject] public CallerModel callerModel { get; set; }
        [Inject] public BoostsModel boostsModel { get; set; }
        [Inject] public GameModel gameModel { get; set; }
        [Inject] public OutOfBallsSignal outOfBallsSignal { get; set; }
        [Inject] public BallsListUpdated ballsListUpdated { get; set; }
        [Inject] public UpdateBallsList updateBallsList { get; set; }
        [Inject] public OnExtraBallsUpdatedSignal onExtraBallsUpdatedSignal { get; set; }
        [Inject] public ExtraBallsPurchasedSignal extraBallsPurchasedSignal { get; set; }
        [Inject] public ExtraDaubsBoostPurchasedSignal extraDaubsBoostPurchasedSignal { get; set; }
        [Inject] public VbSendAnalytics vbSendAnalytics { get; set; }

        [Inject] CommonGameObjectRefs commonGameObjectRefs;

        [Inject] IBingoBoostPurchaseService bingoBoostPurchaseService;
        [Inject] IContainerManager containerManager;
        [Inject] protected IVBNetworkService networkService;

        [Inject] public StartBallCallerSignal startBallCallerSignal { get; set; }
        [Inject] public PauseGameSignal pauseGameSignal { get; set; }
        [Inject] public ResumeGameSignal resumeGameSignal { get; set; }
        [Inject] public ToggleInteraction toggleInteraction { get; set; }
        [Inject] public ToggleGameEndPanel toggleGameEndPanel { get; set; }
        [Inject] public ToggleGameEndTimer toggleGameEndTimer { get; set; }
        [Inject] public CallerPauseStateUpdate callerPauseStateUpdate { get; set; }

       /// <summary>
       /// Read from the container manager during OnInit and copied to the view, so both agree on
       /// whether credits are in use.
       /// </summary>
       public bool IsCreditsEnabled { get; private set; }   

        /// <summary>
        /// Added to the caller's remaining ball count only after the purchase animation finishes.
        /// </summary>
        private const int EXTRA_BALLS_COUNT = 3;

        public override void OnInit()
        {
            base.OnInit();

            IsCreditsEnabled = containerManager.IsCreditsEnabled();
            view.IsCreditsEnabled = IsCreditsEnabled;


            // The view is initialised before listeners are attached, so an out-of-balls signal can
            // only reach a ready view.
            view.InitView();
            view.onExtraBallsBoostSelected.AddListener(OnExtraBallsBoostSelected);
            // The view's Show is subscribed directly, so running out of balls opens the offer with
            // no mediator logic in between.
            outOfBallsSignal.AddListener(view.Show);
            extraDaubsBoostPurchasedSignal.AddListener(OnExtraDaubsBoostPurchased);
        }

        /// <summary>
        /// Removes exactly the three listeners added in OnInit. Any listener added there must also
        /// be removed here.
        /// </summary>
        public override void Cleanup() 
        {
            view.onExtraBallsBoostSelected.RemoveListener(OnExtraBallsBoostSelected);
            outOfBallsSignal.RemoveListener(view.Show);
            extraDaubsBoostPurchasedSignal.RemoveListener(OnExtraDaubsBoostPurchased);
            base.Cleanup();
        }

        /// <summary>
        /// If extra daubs are bought while the offer is open and no extra-ball purchase is possible
        /// any more, the offer is closed.
        /// </summary>
        void OnExtraDaubsBoostPurchased()
        {
            //In the case that for some reason the balls are already over, we close the dialog
            if (!boostsModel.isExtraBallsAvailable())
            {
                view.Hide(true);
            }
        }

        /// <summary>
        /// Starts the purchase chain. It logs a click, pauses the game, blocks main-game input,
        /// then hands two callbacks to the purchase service: one for a result and one for an error.
        /// </summary>
        void OnExtraBallsBoostSelected()
        {
            containerManager.SendAnalyticSignal(
                new ButtonClickAnalyticSignal(
                    containerManager.GetTokenBalance(),
                    containerManager.GetCreditBalance(),
                    gameModel.tlcName,
                    gameModel.metagameType,
                    gameModel.VBSessionID,
                    "extraBalls",
                    "ingame"));

            // The PURCHASING pause set here is released with the same type on every path that
            // resumes the game.
            pauseGameSignal.Dispatch(ENUM_PAUSE_TYPE.PURCHASING);
            toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, false));
            commonGameObjectRefs.GetAudioController().PlaySound("Click", false);

            VbAnalyticsVO vbAnalyticsVO = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.PowerupExtraBallsClick);
            vbSendAnalytics.Dispatch(vbAnalyticsVO);

            containerManager.SendExtraBallsBoostPurchaseBeginEvent();
            // The result callback handles both success and user cancel. The lambda handles only
            // service errors.
            bingoBoostPurchaseService.QueryForExtraBallsPurchase(OnExtraBallsBoostPurchaseResult, (error) =>
             {
                 containerManager.SendExtraBallsBoostPurchaseFailEvent(error);
                 // Game state is restored only after the player dismisses the dialog, so the game
                 // stays paused while the error is shown.
                 containerManager.ShowMessageDialog("Purchase error", "An error happened wile processing your purchase, please, try again later", "OK", () =>
                 {
                     VBLog.LeaveBreadcrumb("[ExtraBallsBoostMediator]: OnExtraBallsBoostSelected purchase failed");
                     view.ToggleButtonInteractable(true);

                     toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, true));
                     resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.PURCHASING);
                 });
             });
        }

        /// <summary>
        /// Called by the purchase service with the outcome and product details. A true result
        /// continues to the server request. A false result is treated as a cancel and undoes the
        /// pause and input block.
        /// </summary>
        void OnExtraBallsBoostPurchaseResult(bool result, PurchaseProductInfo productInfo)
        {
            if (result)
            {
                // Adds the price to a running total, rounded to two decimals. For example, 1.5
                // plus a price of 0.99 gives 2.49. A null productInfo adds 0.
                gameModel.extraBallsAmount = Math.Round(gameModel.extraBallsAmount + (productInfo != null ? productInfo.Price : 0), 2);

                VBLog.LeaveBreadcrumb("[ExtraBallsBoostMediator]: OnExtraBallsBoostPurchaseResult: true");

                containerManager.SendExtraBallsBoostPurchaseSuccessEvent(productInfo.Id, Convert.ToSingle(productInfo.Price), productInfo.TransactionId);
                // The balls are not granted yet. They depend on the spin data this requests from
                // the server.
                GetExtraBallsSpinData();

                VbAnalyticsVO vbAnalyticsVO = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.PowerupExtraBalls);
                vbSendAnalytics.Dispatch(vbAnalyticsVO);
            }
            else
            {
                // On cancel, the same restore steps as the error dialog run: the button becomes
                // clickable again, main-game input returns and the PURCHASING pause ends.
                containerManager.SendExtraBallsBoostPurchaseCancelEvent(productInfo.Id, Convert.ToSingle(productInfo.Price));
                VBLog.LeaveBreadcrumb("[ExtraBallsBoostMediator]: OnExtraBallsBoostPurchaseResult: false");
                view.ToggleButtonInteractable(true);

                toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, true));
                resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.PURCHASING);
            }
        }

        /// <summary>
        /// Builds the server request from the current bet per card and the selected card count,
        /// with applyExtraBall set so the server treats it as an extra-ball use.
        /// </summary>
        void GetExtraBallsSpinData()
        {
            VBSpinParameters spinParams = new VBSpinParameters(gameModel.betPerCard, 1);
            spinParams.applyExtraBall = true;
            spinParams.cardCount = gameModel.cardsSelected;
            networkService.UseExtraBall(spinParams, OnExtraBallsDataReceived);
        }

        void OnExtraBallsDataReceived(VBSpinResult spinResult)
        {
            try
            {
                // A null result counts as a failure. A non-null one is applied to the game.
                if (spinResult != null)
                {
                    VBLog.LeaveBreadcrumb("[ExtraBallsBoostMediator]: OnExtraBallsDataReceived: " + JsonConvert.SerializeObject(spinResult));
                    boostsModel.numberOfExtraBallsPurchased++;
                    VBSpinResult spin = spinResult;
                    // The listener is attached before the update is dispatched, so an update
                    // raised during that dispatch is still caught. OnExtraBallsUpdated removes it
                    // again, making it one-shot per purchase.
                    ballsListUpdated.AddListener(OnExtraBallsUpdated);
                    updateBallsList.Dispatch(spin);
                    // Dispatched after the balls-list update is requested, and before the
                    // animation or ball count change.
                    extraBallsPurchasedSignal.Dispatch();
                }
                else
                {
                    VBLog.LeaveBreadcrumb("[ExtraBallsBoostMediator]: OnExtraBallsDataReceived: HasException");
                    // On failure the game-end panel is shown and the pause and input block are
                    // undone.
                    toggleGameEndPanel.Dispatch(true);
                    view.ToggleButtonInteractable(true);

                    toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, true));
                    resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.PURCHASING);
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and not rethrown, so no restore step runs on this path.
                VBLog.LogHandledException(new LogException("[ExtraBallsBoostMediator]: OnExtraBallsDataReceived: Error", e));
            }
        }

        void OnExtraBallsUpdated()
        {
            // Detaches itself first, so a later balls-list update from another source does not
            // replay the purchase animation.
            ballsListUpdated.RemoveListener(OnExtraBallsUpdated);

            onExtraBallsUpdatedSignal.Dispatch();
            toggleGameEndTimer.Dispatch(false);
            toggleGameEndPanel.Dispatch(false);
            // The rest of the flow continues in OnExtraBallsAnimationComplete, passed as the
            // animation's completion callback.
            view.Play(OnExtraBallsAnimationComplete);
        }

        internal void OnExtraBallsAnimationComplete()
        {
            // Clears the BUTTON caller pause before the caller restarts below.
            callerPauseStateUpdate.Dispatch(false, ENUM_CALLER_PAUSE_TYPE.BUTTON);

            toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME, true));
                resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.PURCHASING);
            view.Hide(true);
            // The count is raised before the caller starts. For example, a remaining count of 0
            // becomes 3, so the caller has balls to draw.
            callerModel.remainingBallCount += EXTRA_BALLS_COUNT;
            startBallCallerSignal.Dispatch();
            commonGameObjectRefs.GetAudioController().PlayVocal("ExtraBalls");
        }
    }
}
