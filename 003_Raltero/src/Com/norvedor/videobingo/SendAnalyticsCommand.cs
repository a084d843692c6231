/*
 * Forwards one analytics event to AnalyticsManager: Execute switches on the event type and calls a
 * small handler that reads the event's positional parameters, converts them to the type the send
 * method takes, and sends. Events without parameters map straight to a send call, and some
 * handlers choose between two send calls from a string or bool parameter. Handlers index GetParams
 * directly, so a missing parameter throws IndexOutOfRangeException and a wrong boxed type under a
 * direct cast throws InvalidCastException. An event type with no case is only logged.
 */
using System;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class SendAnalyticsCommand : VBCommand
    {
        /// <summary>
        /// Event type plus its parameters; which indexes must be filled depends on the type, as
        /// each handler below shows.
        /// </summary>
        [Inject]
        public VbAnalyticsVO eventVO { get; set; }
        public override void Execute()
        {
            // Each case calls exactly one handler; a new event type needs both a case here and a
            // handler, or it falls to the default log.
            switch (eventVO.EventType)
            {
                case VB_ANALYTICS_EVENTS.VBMachine: handleVBMachine();
                    break;
                case VB_ANALYTICS_EVENTS.BtnPlayBingo: handleBtnPlayBingo();
                    break;
                case VB_ANALYTICS_EVENTS.NumCards: handleNumCards();
                    break;
                case VB_ANALYTICS_EVENTS.BetPerCard: handleBetPerCard();
                    break;
                case VB_ANALYTICS_EVENTS.FtueMain: handleFtueMain();
                    break;
                case VB_ANALYTICS_EVENTS.FtueTlc: handleFtueTlc();
                    break;
                case VB_ANALYTICS_EVENTS.BtnBackToBingo: handleBtnBackToBingo();
                    break;
                case VB_ANALYTICS_EVENTS.PanelTlcCompletion: handlePanelTlcCompletion();
                    break;
                case VB_ANALYTICS_EVENTS.Metagame: handleMetagame();
                    break;
                case VB_ANALYTICS_EVENTS.PanelSendGifts: handlePanelSendGifts();
                    break;
                case VB_ANALYTICS_EVENTS.BtnSendPanelSendGifts: handleBtnSendPanelSendGifts();
                    break;
                case VB_ANALYTICS_EVENTS.BtnHelp: handleBtnHelp();
                    break;
                case VB_ANALYTICS_EVENTS.Bingo: handleBingo();
                    break;
                case VB_ANALYTICS_EVENTS.Tokens: handleTokens();
                    break;
                case VB_ANALYTICS_EVENTS.CallerSpeed: handleCallerSpeed();
                    break;
                case VB_ANALYTICS_EVENTS.PowerupEagle: handlePowerupEagle();
                    break;
                case VB_ANALYTICS_EVENTS.PowerupEagleClick: handlePowerupEagleClick();
                    break;
                case VB_ANALYTICS_EVENTS.PowerupRocket: handlePowerupRocket();
                    break;
                case VB_ANALYTICS_EVENTS.PowerupRocketClick: handlePowerupRocketClick();
                    break;
                case VB_ANALYTICS_EVENTS.PowerupExtraBalls: handlePowerupExtraBalls();
                    break;
                case VB_ANALYTICS_EVENTS.PowerupExtraBallsClick: handlePowerupExtraBallsClick();
                    break;
                case VB_ANALYTICS_EVENTS.BoostWildBall: handleBoostWildBall();
                    break;
                case VB_ANALYTICS_EVENTS.BoostWildBallClick: handleBoostWildBallClick();
                    break;
                case VB_ANALYTICS_EVENTS.BoostBonusPatterns: handleBoostBonusPatterns();
                    break;
                case VB_ANALYTICS_EVENTS.BoostBonusPatternsClick: handleBoostBonusPatternsClick();
                    break;
                case VB_ANALYTICS_EVENTS.BoostCombo: handleBoostCombo();
                    break;
                case VB_ANALYTICS_EVENTS.BoostComboClick: handleBoostComboClick();
                    break;
                case VB_ANALYTICS_EVENTS.WildBallsInGame: handleWildBallsInGame();
                    break;
                case VB_ANALYTICS_EVENTS.BonusBingos: handleBonusBingos();
                    break;
                case VB_ANALYTICS_EVENTS.BonusBingosClick: handleBonusBingosClick();
                    break;
                case VB_ANALYTICS_EVENTS.BtnSwitchRows: handleBtnSwitchRows();
                    break;
                case VB_ANALYTICS_EVENTS.BtnShowCallBoard: handleBtnShowCallBoard();
                    break;
                case VB_ANALYTICS_EVENTS.CollectionItem: handleCollectionItem();
                    break;
                case VB_ANALYTICS_EVENTS.Badge: handleBadge();
                    break;
                case VB_ANALYTICS_EVENTS.Stage: handleStage();
                    break;
                case VB_ANALYTICS_EVENTS.MetaBingo: handleMetaBingo();
                    break;
                case VB_ANALYTICS_EVENTS.CollectiblesInGame: handleCollectiblesInGame();
                    break;
                case VB_ANALYTICS_EVENTS.GameEnd: handleGameEnd();
                    break;
                case VB_ANALYTICS_EVENTS.VerifyBingoTimeExceeded: handleVerifyBingoTimeExceededError();
                    break;
                case VB_ANALYTICS_EVENTS.ScreenWager: handleScreenWager();
                    break;
                case VB_ANALYTICS_EVENTS.ScreenMainGame: handleScreenMainGame();
                    break;
                case VB_ANALYTICS_EVENTS.ScreenMetagame: handleScreenMetaGame();
                    break;
                case VB_ANALYTICS_EVENTS.MetaMysteryHintInLevel: handleHintCountInLevel();
                    break;
                case VB_ANALYTICS_EVENTS.MetaMysterySkipInLevel: handleSkipCountInLevel();
                    break;
                // Unknown types are logged with Debug.LogError and nothing is sent; no exception
                // is thrown.
                default: Debug.LogError("[ANALYTICS][ERROR]: Undefined Analytics event: " + eventVO.EventType);
                    break;
            }
        }

        private void handleVerifyBingoTimeExceededError()
        {
            // Parameter 0 is sent as text through ToString, so any type is accepted, but a null
            // parameter throws NullReferenceException.
            AnalyticsManager.SendVerifyBingoTimeExceededError(eventVO.GetParams[0].ToString());
        }
        private void handleVBMachine()
        {
            AnalyticsManager.SendVbMachineSelect();
        }
        private void handleBtnPlayBingo()
        {
            AnalyticsManager.SendVbBtnPlayBingo();
        }
        private void handleNumCards()
        {
            // Convert.ToUInt16 accepts numbers or numeric strings from 0 to 65535; 70000 or -1
            // throws OverflowException, null becomes 0, and a double such as 2.5 rounds to even,
            // giving 2.
            AnalyticsManager.SendVbNumCards(Convert.ToUInt16(eventVO.GetParams[0]));
        }
        private void handleBetPerCard()
        {
            // The bet is widened to ulong; a negative bet throws OverflowException and a null
            // parameter converts to 0.
            AnalyticsManager.SendVbBetPerCard(Convert.ToUInt64(eventVO.GetParams[0]));
        }
        private void handleFtueMain()
        {
            // Parameter 0 must be a string or null; only "start" and "complete" send anything, and
            // any other value, including "Start" in another case, is silently ignored.
            string param = (string)eventVO.GetParams[0];
            switch (param)
            {
                case "start":AnalyticsManager.SendVbFtueMainStart();
                    break;
                case "complete":AnalyticsManager.SendVbFtueMainComplete();
                    break;
            }
        }
        private void handleFtueTlc()
        {
            // Same string rules as handleFtueMain, sending the TLC start or complete event.
            string param = (string)eventVO.GetParams[0];
            switch (param)
            {
                case "start":AnalyticsManager.SendVbFtueTlcStart();
                    break;
                case "complete":AnalyticsManager.SendVbFtueTlcComplete();
                    break;
            }
        }
        private void handleBtnBackToBingo()
        {
            AnalyticsManager.SendVbBtnBackToBingo();
        }
        private void handlePanelTlcCompletion()
        {
            AnalyticsManager.SendVbPanelTlcCompletion();
        }
        private void handleMetagame()
        {
            AnalyticsManager.SendVbMetagame();
        }
        private void handlePanelSendGifts()
        {
            AnalyticsManager.SendVbPanelSendGifts();
        }
        private void handleBtnSendPanelSendGifts()
        {
            AnalyticsManager.SendVbBtnSendPanelSendGifts();
        }
        private void handleBtnHelp()
        {
            AnalyticsManager.SendVbBtnHelp();
        }
        private void handleBingo()
        {
            // Direct string cast: a null parameter is sent as null, while a non-string value such
            // as a number throws InvalidCastException.
            AnalyticsManager.SendVbBingo((string)eventVO.GetParams[0]);
        }
        private void handleTokens()
        {
            // Token counts use ulong like bets, so they can exceed the 65535 ceiling of the ushort
            // handlers.
            AnalyticsManager.SendVbTokens(Convert.ToUInt64(eventVO.GetParams[0]));
        }
        private void handleCallerSpeed()
        {
            // Caller speed goes through the ushort conversion; see handleNumCards for the accepted
            // range.
            AnalyticsManager.SendVbCallerSpeed(Convert.ToUInt16(eventVO.GetParams[0]));
        }
        private void handlePowerupEagle()
        {
            AnalyticsManager.SendVbPowerupEagle();
        }
        private void handlePowerupEagleClick()
        {
            AnalyticsManager.SendVbPowerupEagleClick();
        }
        private void handlePowerupRocket()
        {
            AnalyticsManager.SendVbPowerupRocket();
        }
        private void handlePowerupRocketClick()
        {
            AnalyticsManager.SendVbPowerupRocketClick();
        }
        private void handlePowerupExtraBalls()
        {
            AnalyticsManager.SendVbPowerupExtraBalls();
        }
        private void handlePowerupExtraBallsClick()
        {
            AnalyticsManager.SendVbPowerupExtraBallsClick();
        }
        private void handleBoostWildBall()
        {
            AnalyticsManager.SendVbBoostWildBall();
        }
        private void handleBoostWildBallClick()
        {
            AnalyticsManager.SendVbBoostWildBallClick();
        }
        private void handleBoostBonusPatterns()
        {
            // Bonus-pattern boosts and their clicks carry a count in parameter 0, unlike the other
            // boost and power-up events, which send without parameters.
            AnalyticsManager.SendVbBoostBonusPatterns(Convert.ToUInt16(eventVO.GetParams[0]));
        }
        private void handleBoostBonusPatternsClick()
        {
            AnalyticsManager.SendVbBoostBonusPatternsClick(Convert.ToUInt16(eventVO.GetParams[0]));
        }
        private void handleBoostCombo()
        {
            AnalyticsManager.SendVbBoostCombo();
        }
        private void handleBoostComboClick()
        {
            AnalyticsManager.SendVbBoostComboClick();
        }
        private void handleWildBallsInGame()
        {
            // Counts for wild balls, bonus bingos, collectibles, hints and skips all use the same
            // 0 to 65535 conversion.
            AnalyticsManager.SendVbWildBallsInGame(Convert.ToUInt16(eventVO.GetParams[0]));
        }
        private void handleBonusBingos()
        {
            AnalyticsManager.SendVbBonusBingos(Convert.ToUInt16(eventVO.GetParams[0]));
        }
        private void handleBonusBingosClick()
        {
            AnalyticsManager.SendVbBonusBingosClick(Convert.ToUInt16(eventVO.GetParams[0]));
        }
        private void handleBtnSwitchRows()
        {
            AnalyticsManager.SendVbBtnSwitchRows();
        }
        private void handleBtnShowCallBoard()
        {
            AnalyticsManager.SendVbBtnShowCallBoard();
        }
        private void handleCollectionItem()
        {
            // Needs two parameters, item id at 0 and action at 1; only "add" and "unlock" send,
            // any other action drops the event, and a one-element array throws
            // IndexOutOfRangeException.
            object[] array = eventVO.GetParams;
            string collectionItemId = (string)array[0];
            string action = (string)array[1];
            switch (action)
            {
                case "add":AnalyticsManager.SendVbCollectionItemAdd(collectionItemId);
                    break;
                case "unlock":AnalyticsManager.SendVbCollectionItemUnlock(collectionItemId);
                    break;
            }
        }
        private void handleBadge()
        {
            // Badge, stage and meta-bingo names are sent as strings, with the same cast rules as
            // handleBingo.
            AnalyticsManager.SendVbBadge((string)eventVO.GetParams[0]);
        }
        private void handleStage()
        {
            AnalyticsManager.SendVbStage((string)eventVO.GetParams[0]);
        }
        private void handleMetaBingo()
        {
            AnalyticsManager.SendVbMetaBingo((string)eventVO.GetParams[0]);
        }
        private void handleCollectiblesInGame()
        {
            AnalyticsManager.SendVbCollectiblesInGame(Convert.ToUInt16(eventVO.GetParams[0]));
        }
        private void handleGameEnd()
        {
            // PlayGameOverAnimCommand builds a GameEnd event whose parameter 0 is one of
            // "timeout", "continue" or "menu".
            AnalyticsManager.SendVbGameEnd((string)eventVO.GetParams[0]);
        }
        private void handleScreenWager()
        {
            // Parameter 0 must be a boxed bool and parameter 1 a boxed long: unboxing is exact, so
            // an int time such as 5 throws InvalidCastException even though it would fit. The bool
            // chooses enter or exit.
            bool entered = (bool)eventVO.GetParams[0];
            long instanceTime = (long)eventVO.GetParams[1];
            if (entered)
            {
                AnalyticsManager.SendVbScreenWagerEnter(instanceTime);
            }
            else
            {
                AnalyticsManager.SendVbScreenWagerExit(instanceTime);
            }
        }
        private void handleScreenMainGame()
        {
            // Same parameter layout and enter or exit choice as handleScreenWager, for the main
            // game screen.
            bool entered = (bool)eventVO.GetParams[0];
            long instanceTime = (long)eventVO.GetParams[1];
            if (entered)
            {
                AnalyticsManager.SendVbScreenMainGameEnter(instanceTime);
            }
            else
            {
                AnalyticsManager.SendVbScreenMainGameExit(instanceTime);
            }
        }
        private void handleScreenMetaGame()
        {
            bool entered = (bool)eventVO.GetParams[0];
            long instanceTime = (long)eventVO.GetParams[1];
            // This third parameter uses Convert.ToBoolean, which is looser than the casts: nonzero
            // numbers give true, strings must read "true" or "false" in any case, and null gives
            // false.
            bool revealAll = Convert.ToBoolean(eventVO.GetParams[2]);
            if (entered)
            {
                AnalyticsManager.SendVbScreenMetagameEnter(revealAll, instanceTime);
            }
            else
            {
                AnalyticsManager.SendVbScreenMetagameExit(revealAll, instanceTime);
            }
        }
        private void handleHintCountInLevel()
        {
            AnalyticsManager.SendVbHintCountInLevel(Convert.ToUInt16(eventVO.GetParams[0]));
        }
        private void handleSkipCountInLevel()
        {
            AnalyticsManager.SendVbSKipCountInLevel(Convert.ToUInt16(eventVO.GetParams[0]));
        }

        private void logEventLocal()
        {
            string paramsString= "";
            foreach (var param in eventVO.GetParams)
            {
                paramsString += "(" + param.GetType() + ":"+ param.ToString()  + "),";
            }
            Debug.LogError("[ANALYTICS][EVENT][" + VbAnalyticsEventTypes.GetStringValue(eventVO.EventType) + "]: (" + paramsString + ")");
        }
    }
}
