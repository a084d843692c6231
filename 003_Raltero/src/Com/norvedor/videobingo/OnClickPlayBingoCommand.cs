/*
 * Starts a video bingo game from the wager screen. Execute locks wager-screen input and checks
 * that the token balance covers the total bet; first-time users and selected free rounds skip that
 * check. It then stamps a session id and calls CheckBoostPurchase. Without boosts, InitData runs
 * at once; with boosts, the purchase service answers through OnPurchaseResult, which continues to
 * InitData on success and returns to the wager screen on cancel. InitData sends the play request,
 * and OnPlayResultReceived runs ProcessResult as a named coroutine that loads cards, ball calls,
 * results and patterns and opens the main game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Firebase.Crashlytics;
using Raltero.Services.NetworkServices;
using Newtonsoft.Json;
using UniRx;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class OnClickPlayBingoCommand : VBCommand
    {

        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public PatternsModel patterns { get; set; }

        [Inject]
        public CardsModel cardsModel { get; set; }

        [Inject]
        public CallerModel callerModel { get; set; }

        [Inject]
        public BingoResultsModel resultsModel { get; set; }

        [Inject]
        public VbSendAnalytics VbSendAnalytics { get; set; }

        [Inject]
        public ToggleInteraction ToggleInteraction { get; set; }

        [Inject]
        public SetTokenBalanceSignal setTokenBalance { get; set; }

        [Inject]
        public PlayerModel playerModel { get; set; }

        [Inject]
        public ProgressionModel progressionModel { get; set; }

        [Inject]
        public VBJackpotConfigModel vbJackpotConfigModel { get; set; }

        [Inject]
        public VBAnalyticsSignal vbAnalyticsSignal { get; set; }

        [Inject] private IContainerManager containerManager;
        [Inject] private CommonGameObjectRefs commonGameObjectRefs;
        [Inject] private IVBProgressiveJackpotService progressiveJackpotService;
        [Inject] private IBingoBoostPurchaseService bingoBoostPurchaseService;
        [Inject] private IVBNetworkService networkService;

        /// <summary>
        /// Passed to the container manager as its custom exit message at the start of every
        /// Execute, before the balance check.
        /// </summary>
        private const String customExitMessage = "Are you sure you want to lose your cards and quit this game?";
        /// <summary>
        /// Key for the coroutine manager: ProcessResult is started under it and StopCoroutines
        /// removes the manager by the same key, so both must use this one value.
        /// </summary>
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.OnClickPlayBingoCommand";
        private const string LoadingText = "LOADING...";

        /// <summary>
        /// Wager-screen input stays disabled from here until ReturnToWagerScreen runs on a failure
        /// branch or the main game is shown.
        /// </summary>
        public override void Execute()
        {
            base.Execute();

            ToggleInteraction.Dispatch(new InteractionVO(UIConstants.WAGER_SCREEN, false));
            containerManager.SetCustomExitMessage(customExitMessage);


            // UserCanWager is asked about the full stake from GetTotalBet in the token balance;
            // the result is overridden just below for first-time users and for a free round that
            // is both enabled and selected, so those players start even with too few tokens.
            bool success = containerManager.UserCanWager(gameModel.GetTotalBet(),BalanceType.token);


            if (playerModel.IsFirstTimeUser || (playerModel.IsFreeRoundEnabled && playerModel.IsFreeRoundSelected))
            {
                success = true;
            }

            if (success)
            {
                // Timestamp used as the session id; SendStartAnalyticEvent later reads it and
                // prefixes it for first-time and free-round games.
                gameModel.VBSessionID = Utility.TimeStamp();
                // FreeRoundSession is written only for returning players while the TLC FTUE flag
                // and free rounds are both on; it then records whether a free round was selected,
                // and otherwise keeps its previous value.
                if (!playerModel.IsFirstTimeUser && playerModel.IsTLCFtueActive && playerModel.IsFreeRoundEnabled)
                {
                    playerModel.FreeRoundSession = (playerModel.IsFreeRoundEnabled && playerModel.IsFreeRoundSelected);
                }

                // The success callback runs only on the no-boost path, after InitData has already
                // sent the play request; it reports the button press, card count and bet per card,
                // sends the session-start event and calls Retain. The fail callback is reached
                // only from the purchase service's error path and shows a dialog whose OK button
                // returns to the wager screen.
                CheckBoostPurchase(() =>
                {
                    var eventVo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.BtnPlayBingo);
                    VbSendAnalytics.Dispatch(eventVo);

                    // Convert.ToUInt16 throws OverflowException for a negative value or one above
                    // 65535, so the selected card count must stay in that range.
                    eventVo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.NumCards, Convert.ToUInt16(gameModel.cardsSelected));
                    VbSendAnalytics.Dispatch(eventVo);

                    eventVo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.BetPerCard, Convert.ToUInt64(gameModel.betPerCard));
                    VbSendAnalytics.Dispatch(eventVo);

                    containerManager.SendSessionStartEvent(gameModel.betPerCard, gameModel.cardsSelected);

                    Retain();
                }, () =>
                {
                    containerManager.ShowMessageDialog("Purchase error", "An error happened wile processing your purchase, please, try again later", "OK", ReturnToWagerScreen);
                });

            }
            else
            {
                // Insufficient balance: the wager screen is restored, a breadcrumb is left and the
                // container manager is handed the total bet that could not be covered.
                ReturnToWagerScreen();
                VBLog.LeaveBreadcrumb("Insufficient token balance!");
                containerManager.HandleOutOfTokens(gameModel.GetTotalBet());
            }
        }

        /// <summary>
        /// Any of the four boost flags sends the start through the boost purchase service; with
        /// none set the game starts straight away. Analytics pick the combo events only when wild
        /// ball, bonus pattern and extra pattern are all set, whatever isComboSelected holds;
        /// otherwise one begin event goes out per selected boost, so two boosts produce two events.
        /// </summary>
        private void CheckBoostPurchase(Action successCallback, Action failCallback)
        {
            if (gameModel.isWildBallSelected
                || gameModel.isBonusPatternSelected
                || gameModel.isExtraPatternSelected
                || gameModel.isComboSelected)
            {
                if (gameModel.isWildBallSelected && gameModel.isBonusPatternSelected && gameModel.isExtraPatternSelected)
                {
                    var eventVo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.BoostComboClick);
                    VbSendAnalytics.Dispatch(eventVo);

                    containerManager.SendComboBoostPurchaseBeginEvent(null, 0);
                }
                else
                {
                    if (gameModel.isWildBallSelected)
                    {
                        var eventVo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.BoostWildBallClick);
                        VbSendAnalytics.Dispatch(eventVo);

                        containerManager.SendWildBallsBoostPurchaseBeginEvent(null, 0);
                    }
                    if (gameModel.isBonusPatternSelected)
                    {
                        var eventVo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.BoostBonusPatternsClick, Convert.ToUInt16(BingoPatternType.Bonus));
                        VbSendAnalytics.Dispatch(eventVo);

                        containerManager.SendBonusPatternBoostPurchaseBeginEvent(null, 0);
                    }
                    if (gameModel.isExtraPatternSelected)
                    {
                        var eventVo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.BoostBonusPatternsClick, Convert.ToUInt16(BingoPatternType.Additional));
                        VbSendAnalytics.Dispatch(eventVo);

                        containerManager.SendExtraPatternBoostPurchaseBeginEvent(null, 0);
                    }
                }

                // The service reports either through OnPurchaseResult with a success or cancel
                // flag, or through this error lambda, which mirrors the begin events above with
                // fail events carrying the error and then runs failCallback.
                bingoBoostPurchaseService.QueryForWagerScreenPurchase(OnPurchaseResult, (error) =>
                {
                    if (gameModel.isWildBallSelected && gameModel.isBonusPatternSelected && gameModel.isExtraPatternSelected)
                    {
                        containerManager.SendComboBoostPurchaseFailEvent(error);
                    }
                    else
                    {
                        if (gameModel.isWildBallSelected)
                        {
                            containerManager.SendWildBallsBoostPurchaseFailEvent(error);
                        }
                        if (gameModel.isBonusPatternSelected)
                        {
                            containerManager.SendBonusPatternBoostPurchaseFailEvent(error);
                        }
                        if (gameModel.isExtraPatternSelected)
                        {
                            containerManager.SendExtraPatternBoostPurchaseFailEvent(error);
                        }
                    }

                    failCallback?.Invoke();
                });
            }
            else
            {
                // Without boosts there is no product, so InitData gets null and every purchase
                // amount in the start analytics is 0.
                InitData();
                successCallback?.Invoke();
            }
        }


        /// <summary>
        /// Builds the play request from the wager settings in gameModel and sends it. productInfo
        /// is only passed on to SendStartAnalyticEvent, which is sent right after the request is
        /// issued rather than after its result arrives.
        /// </summary>
        private void InitData(PurchaseProductInfo productInfo = null)
        {
            var spinParameters = new VBSpinParameters(gameModel.betPerCard, 1);
            spinParameters.cardCount = gameModel.cardsSelected;
            spinParameters.isWildBallSelected = gameModel.isWildBallSelected;
            spinParameters.isBonusPatternSelected = gameModel.isBonusPatternSelected;
            spinParameters.isExtraPatternSelected = gameModel.isExtraPatternSelected;


            bool isFTUE = playerModel.IsFirstTimeUser;
            // Free-round flags default to false/false and take the player's enabled/selected
            // values only for returning players with free rounds enabled, so a first-time user
            // never sends free-round flags.
            var FRParams = new VBFreeRoundParams(false, false);
            if(playerModel.IsFreeRoundEnabled && !playerModel.IsFirstTimeUser)
            {
                FRParams = new VBFreeRoundParams(playerModel.IsFreeRoundEnabled, playerModel.IsFreeRoundSelected);
            }
            // The loading indicator stays up until OnPlayResultReceived hides it on a null result
            // or ProcessResult hides it after the main game is shown.
            containerManager.ToggleActivityIndicator(true,LoadingText);
            ToggleInteraction.Dispatch(new InteractionVO(UIConstants.WAGER_SCREEN, false));

            networkService.PlayBingo(gameModel.betPerCard, gameModel.cardsSelected, gameModel.gameVersion,
                 gameModel.isWildBallSelected, gameModel.isBonusPatternSelected, gameModel.isExtraPatternSelected
                , isFTUE, FRParams, OnPlayResultReceived);

            SendStartAnalyticEvent(productInfo);
        }

        /// <summary>
        /// Called by the purchase service with the outcome and the product. On true it stores the
        /// price, sends success analytics using the same all-three-flags combo rule as
        /// CheckBoostPurchase and continues to InitData. On false it sends cancel events, restores
        /// the wager screen, removes the coroutine manager and releases the command. Exceptions are
        /// logged as handled and not rethrown.
        /// </summary>
        private void OnPurchaseResult(bool result, PurchaseProductInfo productInfo)
        {
            try
            {
                if (result)
                {
                    // Price rounded to two decimals with Math.Round, so 4.994 becomes 4.99;
                    // SendStartAnalyticEvent adds this amount to the credit balance it reports.
                    gameModel.purchaseStartAmount = Math.Round(productInfo.Price, 2);
                    VBLog.LeaveBreadcrumb($"[OnClickPlayBingoCommand]: OnPurchaseResult: true");

                    if (gameModel.isWildBallSelected && gameModel.isBonusPatternSelected && gameModel.isExtraPatternSelected)
                    {
                        var eventVo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.BoostCombo);
                        VbSendAnalytics.Dispatch(eventVo);

                        containerManager.SendComboBoostPurchaseSuccessEvent(productInfo.Id, Convert.ToSingle(productInfo.Price), productInfo.TransactionId);
                    }
                    else
                    {
                        if (gameModel.isWildBallSelected)
                        {
                            var eventVo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.BoostWildBall);
                            VbSendAnalytics.Dispatch(eventVo);

                            containerManager.SendWildBallsBoostPurchaseSuccessEvent(productInfo.Id, Convert.ToSingle(productInfo.Price), productInfo.TransactionId);
                        }
                        if (gameModel.isBonusPatternSelected)
                        {
                            var eventVo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.BoostBonusPatterns, Convert.ToUInt16(BingoPatternType.Bonus));
                            VbSendAnalytics.Dispatch(eventVo);

                            containerManager.SendBonusPatternBoostPurchaseSuccessEvent(productInfo.Id, Convert.ToSingle(productInfo.Price), productInfo.TransactionId);
                        }
                        if (gameModel.isExtraPatternSelected)
                        {
                            var eventVo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.BoostBonusPatterns, Convert.ToUInt16(BingoPatternType.Additional));
                            VbSendAnalytics.Dispatch(eventVo);

                            containerManager.SendExtraPatternBoostPurchaseSuccessEvent(productInfo.Id, Convert.ToSingle(productInfo.Price), productInfo.TransactionId);
                        }
                    }
                    
                    InitData(productInfo);
                }
                else
                {
                    VBLog.LeaveBreadcrumb($"[OnClickPlayBingoCommand]: OnPurchaseResult: false");

                    if (gameModel.isWildBallSelected && gameModel.isBonusPatternSelected && gameModel.isExtraPatternSelected)
                    {
                        containerManager.SendComboBoostPurchaseCancelEvent(productInfo.Id, Convert.ToSingle(productInfo.Price));
                    }
                    else
                    {
                        if (gameModel.isWildBallSelected)
                        {
                            containerManager.SendWildBallsBoostPurchaseCancelEvent(productInfo.Id, Convert.ToSingle(productInfo.Price));
                        }
                        if (gameModel.isBonusPatternSelected)
                        {
                            containerManager.SendBonusPatternBoostPurchaseCancelEvent(productInfo.Id, Convert.ToSingle(productInfo.Price));
                        }
                        if (gameModel.isExtraPatternSelected)
                        {
                            containerManager.SendExtraPatternBoostPurchaseCancelEvent(productInfo.Id, Convert.ToSingle(productInfo.Price));
                        }
                    }

                    ReturnToWagerScreen();
                    StopCoroutines();
                    Release();
                }
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[OnClickPlayBingoCommand]: OnPurchaseResult: Error", e));
            }
        }

        /// <summary>
        /// Removes the coroutine manager registered under COROUTINES_MANAGER_NAME; each Release
        /// call in this class is preceded by a call to this method.
        /// </summary>
        private void StopCoroutines()
        {
            CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
        }

        /// <summary>
        /// A null spin result is treated as a failed request: the wager screen comes back, the
        /// loading indicator is hidden and the command is released. A non-null result is handed to
        /// ProcessResult on the named coroutine manager.
        /// </summary>
        private void OnPlayResultReceived(VBSpinResult spinResult)
        {
            try
            {
                if (spinResult != null)
                {
                    VBLog.LeaveBreadcrumb($"[OnClickPlayBingoCommand]: OnPlayResultReceived: Success");
                    CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ProcessResult(spinResult));
                }
                else
                {
                    VBLog.LeaveBreadcrumb($"[OnClickPlayBingoCommand]: OnPlayResultReceived: Failure; {spinResult}");
                    ReturnToWagerScreen();
                    containerManager.ToggleActivityIndicator(false, "");
                    StopCoroutines();
                    Release();
                }
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[OnClickPlayBingoCommand]: OnPlayResultReceived: Error", e));
            }
        }

        /// <summary>
        /// Waits for the end of the current frame, then loads the server result into the models in
        /// a set order. The FTUE flag is settled first because the puzzle branch reads it. Cards
        /// load before the puzzle data and before resultsModel.Init reads numCards. The main game
        /// is shown only after the balance, play counter and load state are set.
        /// </summary>
        private IEnumerator ProcessResult(VBSpinResult result)
        {
            yield return new WaitForEndOfFrame();

            // A first-time user whose server result is not a valid FTUE game is switched to a
            // regular player for this and all later logic.
            if (playerModel.IsFirstTimeUser && !result.validFTUE)
            {
                playerModel.IsFirstTimeUser = false;
            }

            cardsModel.LoadData(result.vbCardList);

            if (progressionModel.isPuzzleActive)
            {
                if (playerModel.IsFirstTimeUser)
                {
                    // First-time users get empty puzzle data instead of puzzle data derived from
                    // the loaded cards.
                    cardsModel.UpdateEmptyPuzzleData();
                }
                else
                {
                    cardsModel.UpdateDataForPuzzles();
                }
            }

            resultsModel.Init(cardsModel.numCards);

            // The ball call list arrives encrypted; it is decrypted with the XTea helper and a
            // constant key, then parsed from JSON as a list of CallerBall.
            callerModel.LoadData(JsonConvert.DeserializeObject<List<CallerBall>>(EncryptionUtilXTea.Decryptstring(result.ballCallList, "BALL_CALL_KEY_PLACEHOLDER")));

            // The combo flag turns on both the extra and the bonus pattern types, so a combo
            // enables both even if the individual flags are off.
            patterns.UpdateAvailableTypes(gameModel.isExtraPatternSelected || gameModel.isComboSelected,
                gameModel.isBonusPatternSelected || gameModel.isComboSelected);
            // Token balance and play counter are taken from the server state in the result, not
            // computed locally.
            setTokenBalance.Dispatch(result.state.TokenBalance, false);
            gameModel.gamePlayCounter = result.state.GamePlayCounter;
            VBLog.LeaveBreadcrumb("VB gameplay session: #" + gameModel.gamePlayCounter);
            gameModel.gameLoadState = GameLoadState.GameDefaultLoad;

            var eventVo = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.ScreenWager, false, Utility.TimeStamp());
            VbSendAnalytics.Dispatch(eventVo);

            commonGameObjectRefs.GetScreenTransition().ShowMainGame();

            containerManager.ToggleActivityIndicator(false, "");
            StopCoroutines();
            Release();
        }

        /// <summary>
        /// Always re-enables wager-screen input; the transition back to the wager screen happens
        /// only when the game state is PLAY_AGAIN_DIALOG or AUTO_OPEN_META_GAME.
        /// </summary>
        private void ReturnToWagerScreen()
        {
            ToggleInteraction.Dispatch(new InteractionVO(UIConstants.WAGER_SCREEN, true));

            if (gameModel.gameState == ENUM_GAME_STATE.PLAY_AGAIN_DIALOG || gameModel.gameState == ENUM_GAME_STATE.AUTO_OPEN_META_GAME)
            {
                commonGameObjectRefs.GetScreenTransition().ShowWagerScreen();
            }
        }

        /// <summary>
        /// Gathers the game-start analytics in a dictionary, then copies each entry into a
        /// VbAnalyticDataVO that is dispatched on vbAnalyticsSignal.
        /// </summary>
        public void SendStartAnalyticEvent(PurchaseProductInfo productInfo)
        {
            Dictionary<string, object> Eventdata = new Dictionary<string, object>();

            GameTriggerInfo gameTriggerInfo = containerManager.GetGameTriggerInfo();

            Eventdata.Add("game_name", "video_bingo");
            Eventdata.Add("from_where", gameTriggerInfo.lastLocation);
            Eventdata.Add("trigger", gameTriggerInfo.triggerPoint);
            Eventdata.Add("coins_balance", containerManager.GetTokenBalance());
            // The credits balance is reported only when credits are enabled and includes
            // purchaseStartAmount, so a balance of 10 with a stored 4.99 reads 14.99; otherwise it
            // is 0.
            Eventdata.Add("raltero_credits_balance", containerManager.IsCreditsEnabled() ? (containerManager.GetCreditBalance() + gameModel.purchaseStartAmount) : 0);
            Eventdata.Add("TLCname",gameModel.tlcName);

            Eventdata.Add("MetagameType", gameModel.metagameType);
            // The session id gets one fixed text prefix for first-time users and another for
            // selected free rounds. First-time status wins when both apply, and regular games send
            // the bare timestamp.
            if (playerModel.IsFirstTimeUser)
            {
                Eventdata.Add("session_id", "NaN1" + gameModel.VBSessionID);
            }
            else if((playerModel.IsFreeRoundEnabled && playerModel.IsFreeRoundSelected))
            {
                Eventdata.Add("session_id", "NaN2" + gameModel.VBSessionID);
            }
            else
            {
                Eventdata.Add("session_id", gameModel.VBSessionID);
            }

            Eventdata.Add("numberCards", gameModel.cardsSelected);
            Eventdata.Add("betCard", gameModel.betPerCard);
            Eventdata.Add("WildBalls", gameModel.isWildBallSelected);
            // Individual boost amounts are filled only outside a combo, and each gets the full
            // product price. With wild ball and bonus selected, no combo and a price of 2.99, both
            // fields read 2.99, and totalAmountStart also reads 2.99. With no product every amount
            // is 0.
            Eventdata.Add("amountWildBalls", (gameModel.isWildBallSelected && !gameModel.isComboSelected) ? (productInfo != null ? productInfo.Price : 0) : 0);
            Eventdata.Add("BonusPatterns", gameModel.isBonusPatternSelected);
            Eventdata.Add("amountBonusPatterns", (gameModel.isBonusPatternSelected && !gameModel.isComboSelected) ? (productInfo != null ? productInfo.Price : 0) : 0);
            Eventdata.Add("ExtraPatterns", gameModel.isExtraPatternSelected);
            Eventdata.Add("amountExtraPatterns", (gameModel.isExtraPatternSelected && !gameModel.isComboSelected) ? (productInfo != null ? productInfo.Price : 0) : 0);
            Eventdata.Add("ComboPack", gameModel.isComboSelected);
            Eventdata.Add("amountComboPack", (gameModel.isComboSelected) ? (productInfo != null ? productInfo.Price : 0) : 0);

            // Jackpot qualification compares the total stake with the configured minimum and
            // includes equality: 4 cards at 250 each is 1000, which qualifies against a minimum of
            // 1000.
            int qualified = 0;
            if ((gameModel.cardsSelected * gameModel.betPerCard >= vbJackpotConfigModel.GetMinimumQualifyingBet()))
            {
                qualified = 1;
            }

            Eventdata.Add("qualifyJackpot", qualified);
            Eventdata.Add("minBetJackpot", vbJackpotConfigModel.GetMinimumQualifyingBet());
            Eventdata.Add("totalJackpot", progressiveJackpotService.GetCurrentPayout());
            Eventdata.Add("totalAmountStart", (productInfo != null ? productInfo.Price : 0));

            VbAnalyticDataVO Analyticsdata = new VbAnalyticDataVO("BINGO", "BINGOB");
            foreach (KeyValuePair<string, object> ParamsWithValue in Eventdata)
            {
                Analyticsdata.AddEventData(ParamsWithValue.Key, ParamsWithValue.Value);
            }

            vbAnalyticsSignal.Dispatch(Analyticsdata);
        }
    }
}
