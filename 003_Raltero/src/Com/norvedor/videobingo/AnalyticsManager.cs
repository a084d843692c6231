/*
 * Builds analytics events for the video bingo game and passes each one to a single private publish
 * routine. Each public static Send method creates one nested event object from the fixed game id
 * returned by ActiveGameId plus any value the caller supplies, then hands it to PublishEvent. Each
 * nested event class picks an event class, one of the shared static event types and one of the
 * shared verbs in its base constructor call. It then fills named fields such as gameId, value,
 * count, type, name, screen or timestamp through the inherited indexer. Nothing here keeps
 * per-call state; every shared value is static readonly, so the Send methods need no setup call
 * and no fixed order.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Optimove;
using Optimove.VariablesManagement;
using SlotsMonitoring.Bi.Scripts.Events;
using SlotsMonitoring.VideoBingo.Scripts.Events;
using UnityEngine;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Holds only static members and nested event types, so callers use it through the class name
    /// and no instance is ever needed.
    /// </summary>
    public class AnalyticsManager
    {
        /// <summary>
        /// Event type descriptors are built once, during static initialization of this class, by
        /// turning an enum member into its string through VbAnalyticsEventTypes. The nested event
        /// classes pass these descriptors to their base constructors, and several descriptors are
        /// shared by two events that differ only in verb.
        /// </summary>
        private static readonly AnalyticEventType VbMachineSelect =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.VBMachine));

        private static readonly AnalyticEventType VbBtnPlayBingo =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.BtnPlayBingo));

        private static readonly AnalyticEventType VbNumCards =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.NumCards));

        private static readonly AnalyticEventType VbBetPerCard =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.BetPerCard));

        /// <summary>
        /// Shared by the FTUE main start and complete events, which are told apart only by the verb
        /// paired with this type.
        /// </summary>
        private static readonly AnalyticEventType VbFtueMain =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.FtueMain));

        /// <summary>
        /// Shared by the FTUE TLC start and complete events in the same way: same type, verb Start
        /// or Complete.
        /// </summary>
        private static readonly AnalyticEventType VbFtueTlc =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.FtueTlc));

        private static readonly AnalyticEventType VbScreenMetagame =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.ScreenMetagame));

        private static readonly AnalyticEventType VbBtnBackToBingo =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.BtnBackToBingo));

        private static readonly AnalyticEventType VbPanelTlcCompletion =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.PanelTlcCompletion));

        private static readonly AnalyticEventType VbMetagame =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.Metagame));

        private static readonly AnalyticEventType VbPanelSendGifts =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.PanelSendGifts));

        private static readonly AnalyticEventType VbBtnSendPanelSendGifts =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.BtnSendPanelSendGifts));

        private static readonly AnalyticEventType VbBtnHelp =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.BtnHelp));

        /// <summary>
        /// Used with verb Score by the bingo event, which adds a free-form type string.
        /// </summary>
        private static readonly AnalyticEventType VbBingo =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.Bingo));

        private static readonly AnalyticEventType VbTokens =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.Tokens));

        private static readonly AnalyticEventType VbCallerSpeed =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.CallerSpeed));

        private static readonly AnalyticEventType VbGameEnd =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.GameEnd));

        /// <summary>
        /// Paired with the Error event class, while every other event here uses the Game class.
        /// </summary>
        private static readonly AnalyticEventType VbVerifyBingoTimeExceeded =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.VerifyBingoTimeExceeded));

        /// <summary>
        /// Shared by the eagle powerup Activate event and its Click event, and both tag screen as
        /// "game".
        /// </summary>
        private static readonly AnalyticEventType VbPowerupEagle =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.PowerupEagle));

        private static readonly AnalyticEventType VbPowerupRocket =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.PowerupRocket));

        private static readonly AnalyticEventType VbPowerupExtraBalls =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.PowerupExtraBalls));

        /// <summary>
        /// Shared by the wild ball boost Buy and Click events, both tagged with screen "lobby".
        /// </summary>
        private static readonly AnalyticEventType VbBoostWildBall =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.BoostWildBall));

        /// <summary>
        /// Shared by the bonus patterns Buy and Click events, and both carry a numeric value as
        /// well as the lobby screen tag.
        /// </summary>
        private static readonly AnalyticEventType VbBoostBonusPatterns =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.BoostBonusPatterns));

        private static readonly AnalyticEventType VbBoostCombo =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.BoostCombo));

        private static readonly AnalyticEventType VbWildBallsInGame =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.WildBallsInGame));

        /// <summary>
        /// Shared by the bonus bingos Count and Click events, which both carry a value and the
        /// lobby screen tag.
        /// </summary>
        private static readonly AnalyticEventType VbBonusBingos =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.BonusBingos));

        private static readonly AnalyticEventType VbBtnSwitchRows =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.BtnSwitchRows));

        private static readonly AnalyticEventType VbBtnShowCallBoard =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.BtnShowCallBoard));

        /// <summary>
        /// Shared by collection item Add and Unlock events, which both carry the item name.
        /// </summary>
        private static readonly AnalyticEventType VbCollectionItem =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.CollectionItem));

        private static readonly AnalyticEventType VbBadge =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.Badge));
		
		/// <summary>
		/// Reported with verb Unlock, the same verb used by badges and collection item unlocks, so
		/// the type is what separates them.
		/// </summary>
		private static readonly AnalyticEventType VbStage =
			new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.Stage));

        private static readonly AnalyticEventType VbMetaBingo =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.MetaBingo));

        private static readonly AnalyticEventType VbCollectiblesInGame =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.CollectiblesInGame));

        /// <summary>
        /// The field name differs from the enum member it reads; the event type string comes from
        /// MetaMysteryHintInLevel.
        /// </summary>
        private static readonly AnalyticEventType VbHintCountInLevel =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.MetaMysteryHintInLevel));

        /// <summary>
        /// Likewise built from MetaMysterySkipInLevel rather than from an enum member matching the
        /// field name.
        /// </summary>
        private static readonly AnalyticEventType VbSkipCountInLevel =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.MetaMysterySkipInLevel));

        /// <summary>
        /// Shared by the wager screen Enter and Exit events; the verb is supplied by the Send
        /// method, not fixed in the event class.
        /// </summary>
        private static readonly AnalyticEventType VbScreenWager =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.ScreenWager));

        private static readonly AnalyticEventType VbScreenMainGame =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.ScreenMainGame));

        /// <summary>
        /// Screen descriptor used by the meta game Enter and Exit events, again with the verb
        /// chosen by the caller.
        /// </summary>
        private static readonly AnalyticEventType VbScreenMetaGame =
            new AnalyticEventType(VbAnalyticsEventTypes.GetStringValue(VB_ANALYTICS_EVENTS.ScreenMetagame));

        /// <summary>
        /// Verbs are plain names wrapped once and reused. An event is the pair of a type and a
        /// verb, so one type can be reported as several actions; for example, VbPowerupEagle goes
        /// out with Activate from one Send method and with Click from another.
        /// </summary>
        private static readonly AnalyticEventVerb VerbActivate = new AnalyticEventVerb("Activate");
        private static readonly AnalyticEventVerb VerbOpen = new AnalyticEventVerb("Open");
        private static readonly AnalyticEventVerb VerbStart = new AnalyticEventVerb("Start");
        private static readonly AnalyticEventVerb VerbComplete = new AnalyticEventVerb("Complete");
        private static readonly AnalyticEventVerb VerbAdd = new AnalyticEventVerb("Add");
        private static readonly AnalyticEventVerb VerbScore = new AnalyticEventVerb("Score");
        private static readonly AnalyticEventVerb VerbWin = new AnalyticEventVerb("Win");
        private static readonly AnalyticEventVerb VerbChange = new AnalyticEventVerb("Change");
        private static readonly AnalyticEventVerb VerbBuy = new AnalyticEventVerb("Buy");
        private static readonly AnalyticEventVerb VerbCount = new AnalyticEventVerb("Count");
        private static readonly AnalyticEventVerb VerbUnlock = new AnalyticEventVerb("Unlock");
        /// <summary>
        /// Used only by the ...Click events, each of which shares its type with an Activate, Buy or
        /// Count event.
        /// </summary>
        private static readonly AnalyticEventVerb VerbClick = new AnalyticEventVerb("Click");
        /// <summary>
        /// Enter and Exit are not fixed in any event class; the screen Send methods pass one of
        /// them into the shared screen event constructor.
        /// </summary>
        private static readonly AnalyticEventVerb VerbEnter = new AnalyticEventVerb("Enter");
        private static readonly AnalyticEventVerb VerbExit = new AnalyticEventVerb("Exit");

        /// <summary>
        /// Returns the same fixed string on every call, with no parameter or state involved. Every
        /// Send method stamps it into the gameId field, so all events built here carry one
        /// identical game id.
        /// </summary>
        public static string ActiveGameId { get { return "631"; } }

        /// <summary>
        /// The only Send method whose event is built with the Error class instead of Game. The
        /// source string is stored under the value key, not under a key of its own, and is passed
        /// through unchecked.
        /// </summary>
        public static void SendVerifyBingoTimeExceededError(string source)
        {
            PublishEvent(new AEVerifyBingoTimeExceeded(ActiveGameId, source));
        }

        public static void SendVbMachineSelect()
        {
            PublishEvent(new AEVbMachineSelect(ActiveGameId));
        }

        public static void SendVbBtnPlayBingo()
        {
            PublishEvent(new AEVbBtnPlayBingo(ActiveGameId));
        }

        /// <summary>
        /// Count is a ushort, so callers holding an int must narrow it. In an unchecked context a
        /// value of 65536 cast to ushort becomes 0, so the recorded value wraps silently above
        /// 65535.
        /// </summary>
        public static void SendVbNumCards(ushort count)
        {
            PublishEvent(new AEVbNumCards(ActiveGameId, count));
        }

        /// <summary>
        /// The bet goes out under the value key with verb Count, like the card count, so only the
        /// event type separates the two numbers.
        /// </summary>
        public static void SendVbBetPerCard(ulong bet)
        {
            PublishEvent(new AEVbBetPerCard(ActiveGameId, bet));
        }

        /// <summary>
        /// Start and Complete for the same tutorial use one event type. A report must read the verb
        /// to tell whether the tutorial began or finished.
        /// </summary>
        public static void SendVbFtueMainStart()
        {
            PublishEvent(new AEVbFtueMainStart(ActiveGameId));
        }

        public static void SendVbFtueMainComplete()
        {
            PublishEvent(new AEVbFtueMainComplete(ActiveGameId));
        }

        public static void SendVbFtueTlcStart()
        {
            PublishEvent(new AEVbFtueTlcStart(ActiveGameId));
        }

        /// <summary>
        /// Mirrors the start call; sending Complete without a prior Start is not prevented here,
        /// because nothing tracks which events were already sent.
        /// </summary>
        public static void SendVbFtueTlcComplete()
        {
            PublishEvent(new AEVbFtueTlcComplete(ActiveGameId));
        }

        public static void SendVbBtnBackToBingo()
        {
            PublishEvent(new AEVbBtnBackToBingo(ActiveGameId));
        }

        /// <summary>
        /// Uses verb Open, the verb also used for the send-gifts panel, marking a panel being shown
        /// rather than a button press.
        /// </summary>
        public static void SendVbPanelTlcCompletion()
        {
            PublishEvent(new AEVbPanelTlcCompletion(ActiveGameId));
        }

        /// <summary>
        /// Despite the name, this sends the metagame type with verb Complete, not a screen enter
        /// event.
        /// </summary>
        public static  void SendVbMetagame()
        {
            PublishEvent(new AEVbMetagame(ActiveGameId));
        }

        public static void SendVbPanelSendGifts()
        {
            PublishEvent(new AEVbPanelSendGifts(ActiveGameId));
        }

        public static void SendVbBtnSendPanelSendGifts()
        {
            PublishEvent(new AEVbBtnSendPanelSendGifts(ActiveGameId));
        }

        public static void SendVbBtnHelp()
        {
            PublishEvent(new AEVbBtnHelp(ActiveGameId));
        }

        /// <summary>
        /// The type string is stored under the type key exactly as given; no check limits it to
        /// known bingo kinds, and null is handed straight to the indexer.
        /// </summary>
        public static void SendVbBingo(string type)
        {
            PublishEvent(new AEVbBingo(ActiveGameId, type));
        }

        /// <summary>
        /// Stored under the count key, unlike the other numeric events, which use value; code
        /// reading these events must look for count here.
        /// </summary>
        public static void SendVbTokens(ulong tokens)
        {
            PublishEvent(new AEVbTokens(ActiveGameId, tokens));
        }

        /// <summary>
        /// The speed is recorded with verb Change under the value key; the class does not keep the
        /// old speed, so only the new value is sent.
        /// </summary>
        public static void SendVbCallerSpeed(ushort value)
        {
            PublishEvent(new AEVbCallerSpeed(ActiveGameId, value));
        }

        /// <summary>
        /// The mode string becomes the value field, and the event goes out with verb Activate
        /// rather than Complete.
        /// </summary>
        public static void SendVbGameEnd(string mode)
        {
            PublishEvent(new AEVbGameEnd(ActiveGameId, mode));
        }

        /// <summary>
        /// Activation and click of each powerup are sent by separate methods that share one event
        /// type; both add screen set to "game".
        /// </summary>
        public static void SendVbPowerupEagle()
        {
            PublishEvent(new AEVbPowerupEagle(ActiveGameId));
        }

        /// <summary>
        /// Same type and screen tag as the activate call, but with verb Click, so the two can be
        /// counted apart.
        /// </summary>
        public static void SendVbPowerupEagleClick()
        {
            PublishEvent(new AEVbPowerupEagleClick(ActiveGameId));
        }

        public static void SendVbPowerupRocket()
        {
            PublishEvent(new AEVbPowerupRocket(ActiveGameId));
        }

        public static void SendVbPowerupRocketClick()
        {
            PublishEvent(new AEVbPowerupRocketClick(ActiveGameId));
        }

        public static void SendVbPowerupExtraBalls()
        {
            PublishEvent(new AEVbPowerupExtraBalls(ActiveGameId));
        }

        public static void SendVbPowerupExtraBallsClick()
        {
            PublishEvent(new AEVbPowerupExtraBallsClick(ActiveGameId));
        }

        /// <summary>
        /// Boost events tag the screen as "lobby" and use verb Buy, while their click partners use
        /// verb Click with the same tag.
        /// </summary>
        public static void SendVbBoostWildBall()
        {
            PublishEvent(new AEVbBoostWildBall(ActiveGameId));
        }

        public static void SendVbBoostWildBallClick()
        {
            PublishEvent(new AEVbBoostWildBallClick(ActiveGameId));
        }

        /// <summary>
        /// The value travels with the purchase, and the click variant below sends the same kind of
        /// value, so both share one set of fields.
        /// </summary>
        public static void SendVbBoostBonusPatterns(ushort value)
        {
            PublishEvent(new AEVbBoostBonusPatterns(ActiveGameId, value));
        }

        public static void SendVbBoostBonusPatternsClick(ushort value)
        {
            PublishEvent(new AEVbBoostBonusPatternsClick(ActiveGameId, value));
        }

        public static void SendVbBoostCombo()
        {
            PublishEvent(new AEVbBoostCombo(ActiveGameId));
        }

        public static void SendVbBoostComboClick()
        {
            PublishEvent(new AEVbBoostComboClick(ActiveGameId));
        }

        /// <summary>
        /// Counts wild balls with verb Count and no screen tag, unlike the wild ball boost events,
        /// which tag "lobby".
        /// </summary>
        public static void SendVbWildBallsInGame(ushort value)
        {
            PublishEvent(new AEVbWildBallsInGame(ActiveGameId, value));
        }

        /// <summary>
        /// This is a Count event, yet it still carries screen "lobby", the same tag as its click
        /// partner.
        /// </summary>
        public static void SendVbBonusBingos(ushort value)
        {
            PublishEvent(new AEVbBonusBingos(ActiveGameId, value));
        }

        public static void SendVbBonusBingosClick(ushort value)
        {
            PublishEvent(new AEVbBonusBingosClick(ActiveGameId, value));
        }

        /// <summary>
        /// A plain button press: only gameId is set, with verb Activate.
        /// </summary>
        public static void SendVbBtnSwitchRows()
        {
            PublishEvent(new AEVbBtnSwitchRows(ActiveGameId));
        }

        public static void SendVbBtnShowCallBoard()
        {
            PublishEvent(new AEVbBtnShowCallBoard(ActiveGameId));
        }

        /// <summary>
        /// Add and Unlock for a collection item share one type and both record the name under the
        /// name key, so the verb decides which happened.
        /// </summary>
        public static void SendVbCollectionItemAdd(string name)
        {
            PublishEvent(new AEVbCollectionItemAdd(ActiveGameId, name));
        }

        public static void SendVbCollectionItemUnlock(string name)
        {
            PublishEvent(new AEVbCollectionItemUnlock(ActiveGameId, name));
        }

        /// <summary>
        /// Badge, stage and collection item unlocks all use verb Unlock; the event type tells them
        /// apart.
        /// </summary>
        public static void SendVbBadge(string name)
        {
            PublishEvent(new AEVbBadge(ActiveGameId, name));
        }

        public static void SendVbStage(string name)
        {
            PublishEvent(new AEVbStage(ActiveGameId, name));
        }

        /// <summary>
        /// Built like the bingo event, with verb Score and a free-form type string, but under the
        /// meta bingo type.
        /// </summary>
        public static void SendVbMetaBingo(string type)
        {
            PublishEvent(new AEVbMetaBingo(ActiveGameId, type));
        }

        public static void SendVbCollectiblesInGame(ushort value)
        {
            PublishEvent(new AEVbCollectiblesInGame(ActiveGameId, value));
        }

        /// <summary>
        /// The timestamp is passed through unchanged; its unit and clock are whatever the caller
        /// uses. Enter and Exit build the same event class and differ only in the verb passed here.
        /// </summary>
        public static void SendVbScreenWagerEnter(long timestamp)
        {
            PublishEvent(new AEVbScreenWager(ActiveGameId, timestamp, VerbEnter));
        }
    
        public static void SendVbScreenWagerExit(long timestamp)
        {
            PublishEvent(new AEVbScreenWager(ActiveGameId, timestamp, VerbExit));
        }
    
        /// <summary>
        /// Same pattern as the wager screen: one event class, with Enter or Exit chosen by the
        /// method called.
        /// </summary>
        public static void SendVbScreenMainGameEnter(long timestamp)
        {
            PublishEvent(new AEVbScreenMainGame(ActiveGameId, timestamp, VerbEnter));
        }
    
        public static void SendVbScreenMainGameExit(long timestamp)
        {
            PublishEvent(new AEVbScreenMainGame(ActiveGameId, timestamp, VerbExit));
        }
    
        /// <summary>
        /// Enter and Exit for the meta game screen share one event class and one event type; only
        /// the verb passed in differs.
        /// </summary>
        public static void SendVbScreenMetagameEnter(bool isVoluntary, long timestamp)
        {
            PublishEvent(new AEVbScreenMetaGame(ActiveGameId, isVoluntary, timestamp, VerbEnter));
        }
    
        public static void SendVbScreenMetagameExit(bool isVoluntary, long timestamp)
        {
            PublishEvent(new AEVbScreenMetaGame(ActiveGameId, isVoluntary, timestamp, VerbExit));
        }
	
        /// <summary>
        /// The hint count goes out with verb Count under the value key and the type built from
        /// MetaMysteryHintInLevel.
        /// </summary>
        public static void SendVbHintCountInLevel(ushort value)
        {
            PublishEvent(new AEVbHintCountInLevel(ActiveGameId, value));
        }
		
        /// <summary>
        /// Sends the skip count the same way as the hint count, under the type built from
        /// MetaMysterySkipInLevel.
        /// </summary>
        public static void SendVbSKipCountInLevel(ushort value)
        {
            PublishEvent(new AEVbSkipCountInLevel(ActiveGameId, value));
        }

        /// <summary>
        /// Every Send method ends by handing its newly built event here and keeps no reference to
        /// it, so this method receives each event exactly once per Send call.
        /// </summary>
        private static void PublishEvent(AnalyticEvent evt)
        {
        }

        /// <summary>
        /// Each nested event fixes its class, type and verb in the base call and then sets fields
        /// through the inherited indexer, always setting gameId first.
        /// </summary>
        public class AEVbMachineSelect : AnalyticEvent
        {
            public AEVbMachineSelect(string gameId) : base(AnalyticEventClass.Game,VbMachineSelect,VerbActivate)
            {
                this["gameId"] = gameId;
            }
        }

        public class AEVbBtnPlayBingo : AnalyticEvent
        {
            public AEVbBtnPlayBingo(string gameId) : base(AnalyticEventClass.Game,VbBtnPlayBingo,VerbActivate)
            {
                this["gameId"] = gameId;
            }
        }

        /// <summary>
        /// The count is boxed as a ushort under the value key.
        /// </summary>
        public class AEVbNumCards : AnalyticEvent
        {
            public AEVbNumCards(string gameId, ushort count) : base(AnalyticEventClass.Game,VbNumCards,VerbCount)
            {
                this["gameId"] = gameId;
                this["value"] = count;
            }
        }

        /// <summary>
        /// Holds a ulong bet under value, so the stored number can be larger than any ushort count
        /// sent by the other Count events.
        /// </summary>
        public class AEVbBetPerCard : AnalyticEvent
        {
            public AEVbBetPerCard(string gameId, ulong bet) : base(AnalyticEventClass.Game,VbBetPerCard,VerbCount)
            {
                this["gameId"] = gameId;
                this["value"] = bet;
            }
        }

        public class AEVbFtueMainStart : AnalyticEvent
        {
            public AEVbFtueMainStart(string gameId) : base(AnalyticEventClass.Game,VbFtueMain,VerbStart)
            {
                this["gameId"] = gameId;
            }
        }

        public class AEVbFtueMainComplete : AnalyticEvent
        {
            public AEVbFtueMainComplete(string gameId) : base(AnalyticEventClass.Game,VbFtueMain,VerbComplete)
            {
                this["gameId"] = gameId;
            }
        }

        public class AEVbFtueTlcStart : AnalyticEvent
        {
            public AEVbFtueTlcStart(string gameId) : base(AnalyticEventClass.Game,VbFtueTlc,VerbStart)
            {
                this["gameId"] = gameId;
            }
        }

        public class AEVbFtueTlcComplete : AnalyticEvent
        {
            public AEVbFtueTlcComplete(string gameId) : base(AnalyticEventClass.Game,VbFtueTlc,VerbComplete)
            {
                this["gameId"] = gameId;
            }
        }

        public class AEVbBtnBackToBingo : AnalyticEvent
        {
            public AEVbBtnBackToBingo(string gameId) : base(AnalyticEventClass.Game,VbBtnBackToBingo,VerbActivate)
            {
                this["gameId"] = gameId;
            }
        }

        public class AEVbPanelTlcCompletion : AnalyticEvent
        {
            public AEVbPanelTlcCompletion(string gameId) : base(AnalyticEventClass.Game,VbPanelTlcCompletion,VerbOpen)
            {
                this["gameId"] = gameId;
            }
        }

        public class AEVbMetagame : AnalyticEvent
        {
            public AEVbMetagame(string gameId) : base(AnalyticEventClass.Game,VbMetagame,VerbComplete)
            {
                this["gameId"] = gameId;
            }
        }

        public class AEVbPanelSendGifts : AnalyticEvent
        {
            public AEVbPanelSendGifts(string gameId) : base(AnalyticEventClass.Game,VbPanelSendGifts,VerbOpen)
            {
                this["gameId"] = gameId;
            }
        }

        public class AEVbBtnSendPanelSendGifts : AnalyticEvent
        {
            public AEVbBtnSendPanelSendGifts(string gameId) : base(AnalyticEventClass.Game,VbBtnSendPanelSendGifts,VerbActivate)
            {
                this["gameId"] = gameId;
            }
        }

        public class AEVbBtnHelp : AnalyticEvent
        {
            public AEVbBtnHelp(string gameId) : base(AnalyticEventClass.Game,VbBtnHelp,VerbActivate)
            {
                this["gameId"] = gameId;
            }
        }

        /// <summary>
        /// Carries the caller's type string next to gameId under the Score verb.
        /// </summary>
        public class AEVbBingo : AnalyticEvent
        {
            public AEVbBingo(string gameId, string type) : base(AnalyticEventClass.Game,VbBingo,VerbScore)
            {
                this["gameId"] = gameId;
                this["type"] = type;
            }
        }

        /// <summary>
        /// The only event that stores its number under count instead of value.
        /// </summary>
        public class AEVbTokens : AnalyticEvent
        {
            public AEVbTokens(string gameId, ulong tokens) : base(AnalyticEventClass.Game,VbTokens,VerbWin)
            {
                this["gameId"] = gameId;
                this["count"] = tokens;
            }
        }

        /// <summary>
        /// Verb Change with the new speed under value.
        /// </summary>
        public class AEVbCallerSpeed : AnalyticEvent
        {
            public AEVbCallerSpeed(string gameId, ushort value) : base(AnalyticEventClass.Game,VbCallerSpeed,VerbChange)
            {
                this["gameId"] = gameId;
                this["value"] = value;
            }
        }

        /// <summary>
        /// Powerup events hard-code screen to "game", while boost and bonus bingo events use
        /// "lobby".
        /// </summary>
        public class AEVbPowerupEagle : AnalyticEvent
        {
            public AEVbPowerupEagle(string gameId) : base(AnalyticEventClass.Game,VbPowerupEagle,VerbActivate)
            {
                this["gameId"] = gameId;
                this["screen"] = "game";
            }
        }

        public class AEVbPowerupEagleClick : AnalyticEvent
        {
            public AEVbPowerupEagleClick(string gameId) : base(AnalyticEventClass.Game,VbPowerupEagle,VerbClick)
            {
                this["gameId"] = gameId;
                this["screen"] = "game";
            }
        }

        public class AEVbPowerupRocket : AnalyticEvent
        {
            public AEVbPowerupRocket(string gameId) : base(AnalyticEventClass.Game,VbPowerupRocket,VerbActivate)
            {
                this["gameId"] = gameId;
                this["screen"] = "game";
            }
        }

        public class AEVbPowerupRocketClick : AnalyticEvent
        {
            public AEVbPowerupRocketClick(string gameId) : base(AnalyticEventClass.Game,VbPowerupRocket,VerbClick)
            {
                this["gameId"] = gameId;
                this["screen"] = "game";
            }
        }

        public class AEVbPowerupExtraBalls : AnalyticEvent
        {
            public AEVbPowerupExtraBalls(string gameId) : base(AnalyticEventClass.Game,VbPowerupExtraBalls,VerbActivate)
            {
                this["gameId"] = gameId;
                this["screen"] = "game";
            }
        }

        public class AEVbPowerupExtraBallsClick : AnalyticEvent
        {
            public AEVbPowerupExtraBallsClick(string gameId) : base(AnalyticEventClass.Game,VbPowerupExtraBalls,VerbClick)
            {
                this["gameId"] = gameId;
                this["screen"] = "game";
            }
        }

        /// <summary>
        /// Verb Buy with the lobby screen tag; the click partner below keeps the tag and swaps the
        /// verb.
        /// </summary>
        public class AEVbBoostWildBall : AnalyticEvent
        {
            public AEVbBoostWildBall(string gameId) : base(AnalyticEventClass.Game,VbBoostWildBall,VerbBuy)
            {
                this["gameId"] = gameId;
                this["screen"] = "lobby";
            }
        }

        public class AEVbBoostWildBallClick : AnalyticEvent
        {
            public AEVbBoostWildBallClick(string gameId) : base(AnalyticEventClass.Game,VbBoostWildBall,VerbClick)
            {
                this["gameId"] = gameId;
                this["screen"] = "lobby";
            }
        }
        
        /// <summary>
        /// Built with the Error event class and verb Complete; the source string goes under value.
        /// </summary>
        public class AEVerifyBingoTimeExceeded : AnalyticEvent
        {
            public  AEVerifyBingoTimeExceeded(string gameId, string source) : base(AnalyticEventClass.Error, VbVerifyBingoTimeExceeded, VerbComplete)
            {
                this["gameId"] = gameId;
                this["value"] = source;
            }
        }

        /// <summary>
        /// Sets three fields: gameId, the numeric value and screen "lobby".
        /// </summary>
        public class AEVbBoostBonusPatterns : AnalyticEvent
        {
            public AEVbBoostBonusPatterns(string gameId, ushort value) : base(AnalyticEventClass.Game,VbBoostBonusPatterns,VerbBuy)
            {
                this["gameId"] = gameId;
                this["value"] = value;
                this["screen"] = "lobby";
            }
        }

        public class AEVbBoostBonusPatternsClick : AnalyticEvent
        {
            public AEVbBoostBonusPatternsClick(string gameId, ushort value) : base(AnalyticEventClass.Game,VbBoostBonusPatterns,VerbClick)
            {
                this["gameId"] = gameId;
                this["value"] = value;
                this["screen"] = "lobby";
            }
        }

        public class AEVbBoostCombo : AnalyticEvent
        {
            public AEVbBoostCombo(string gameId) : base(AnalyticEventClass.Game,VbBoostCombo,VerbBuy)
            {
                this["gameId"] = gameId;
                this["screen"] = "lobby";
            }
        }

        public class AEVbBoostComboClick : AnalyticEvent
        {
            public AEVbBoostComboClick(string gameId) : base(AnalyticEventClass.Game,VbBoostCombo,VerbClick)
            {
                this["gameId"] = gameId;
                this["screen"] = "lobby";
            }
        }

        public class AEVbWildBallsInGame : AnalyticEvent
        {
            public AEVbWildBallsInGame(string gameId, ushort value) : base(AnalyticEventClass.Game,VbWildBallsInGame,VerbCount)
            {
                this["gameId"] = gameId;
                this["value"] = value;
            }
        }

        /// <summary>
        /// Pairs verb Count with the lobby screen tag and a numeric value.
        /// </summary>
        public class AEVbBonusBingos : AnalyticEvent
        {
            public AEVbBonusBingos(string gameId, ushort value) : base(AnalyticEventClass.Game,VbBonusBingos,VerbCount)
            {
                this["gameId"] = gameId;
                this["value"] = value;
                this["screen"] = "lobby";
            }
        }

        public class AEVbBonusBingosClick : AnalyticEvent
        {
            public AEVbBonusBingosClick(string gameId, ushort value) : base(AnalyticEventClass.Game,VbBonusBingos,VerbClick)
            {
                this["gameId"] = gameId;
                this["value"] = value;
                this["screen"] = "lobby";
            }
        }

        public class AEVbBtnSwitchRows : AnalyticEvent
        {
            public AEVbBtnSwitchRows(string gameId) : base(AnalyticEventClass.Game,VbBtnSwitchRows,VerbActivate)
            {
                this["gameId"] = gameId;
            }
        }

        public class AEVbBtnShowCallBoard : AnalyticEvent
        {
            public AEVbBtnShowCallBoard(string gameId) : base(AnalyticEventClass.Game,VbBtnShowCallBoard,VerbActivate)
            {
                this["gameId"] = gameId;
            }
        }

        /// <summary>
        /// Name goes under name; the Unlock partner below uses the same type and field.
        /// </summary>
        public class AEVbCollectionItemAdd : AnalyticEvent
        {
            public AEVbCollectionItemAdd(string gameId, string name) : base(AnalyticEventClass.Game,VbCollectionItem,VerbAdd)
            {
                this["gameId"] = gameId;
                this["name"] = name;
            }
        }

        public class AEVbCollectionItemUnlock : AnalyticEvent
        {
            public AEVbCollectionItemUnlock(string gameId, string name) : base(AnalyticEventClass.Game,VbCollectionItem,VerbUnlock)
            {
                this["gameId"] = gameId;
                this["name"] = name;
            }
        }

        /// <summary>
        /// Unlock verb with the badge type; the name key matches the collection and stage events.
        /// </summary>
        public class AEVbBadge : AnalyticEvent
        {
            public AEVbBadge(string gameId, string name) : base(AnalyticEventClass.Game, VbBadge, VerbUnlock)
            {
                this["gameId"] = gameId;
                this["name"] = name;
            }
        }
	
	    public class AEVbStage : AnalyticEvent
        {
            public AEVbStage(string gameId, string name) : base(AnalyticEventClass.Game, VbStage, VerbUnlock)
            {
                this["gameId"] = gameId;
                this["name"] = name;
            }
        }

        /// <summary>
        /// Same shape as the bingo event but with the meta bingo type.
        /// </summary>
        public class AEVbMetaBingo : AnalyticEvent
        {
            public AEVbMetaBingo(string gameId, string type) : base(AnalyticEventClass.Game,VbMetaBingo,VerbScore)
            {
                this["gameId"] = gameId;
                this["type"] = type;
            }
        }

        public class AEVbCollectiblesInGame: AnalyticEvent
        {
            public AEVbCollectiblesInGame(string gameId, ushort value) : base(AnalyticEventClass.Game,VbCollectiblesInGame,VerbCount)
            {
                this["gameId"] = gameId;
                this["value"] = value;
            }
        }

        /// <summary>
        /// The mode string from SendVbGameEnd is stored under value, with verb Activate.
        /// </summary>
        public class AEVbGameEnd : AnalyticEvent
        {
            public AEVbGameEnd(string gameId, string value) : base(AnalyticEventClass.Game,VbGameEnd,VerbActivate)
            {
                this["gameId"] = gameId;
                this["value"] = value;
            }
        }
	
        /// <summary>
        /// The verb comes from the constructor argument, so one class serves both screen Enter and
        /// Exit.
        /// </summary>
        public class AEVbScreenWager : AnalyticEvent
        {
            public AEVbScreenWager(string gameId, long timestamp, AnalyticEventVerb eventVerb) : base(AnalyticEventClass.Game, VbScreenWager, eventVerb)
            {
                this["gameId"] = gameId;
                this["timestamp"] = timestamp;
            }
        }
    
        public class AEVbScreenMainGame : AnalyticEvent
        {
            public AEVbScreenMainGame(string gameId, long timestamp, AnalyticEventVerb eventVerb) : base(AnalyticEventClass.Game, VbScreenMainGame, eventVerb)
            {
                this["gameId"] = gameId;
                this["timestamp"] = timestamp;
            }
        }
    
        /// <summary>
        /// Like the wager and main game screen events, this takes its verb from the caller and
        /// records gameId and timestamp.
        /// </summary>
        public class AEVbScreenMetaGame : AnalyticEvent
        {
            public AEVbScreenMetaGame(string gameId, bool isVoluntary, long timestamp, AnalyticEventVerb eventVerb) : base(AnalyticEventClass.Game, VbScreenMetaGame, eventVerb)
            {
                this["gameId"] = gameId;
                this["timestamp"] = timestamp;
            }
        }
	
        /// <summary>
        /// Count event whose value is the number passed in by SendVbHintCountInLevel.
        /// </summary>
        public class AEVbHintCountInLevel : AnalyticEvent
        {
            public AEVbHintCountInLevel(string gameId, ushort value) : base(AnalyticEventClass.Game, VbHintCountInLevel, VerbCount)
            {
                this["gameId"] = gameId;
                this["value"] = value;
            }
        }
	
        /// <summary>
        /// Count event whose value is the number passed in by SendVbSKipCountInLevel.
        /// </summary>
        public class AEVbSkipCountInLevel : AnalyticEvent
        {
            public AEVbSkipCountInLevel(string gameId, ushort value) : base(AnalyticEventClass.Game, VbSkipCountInLevel, VerbCount)
            {
                this["gameId"] = gameId;
                this["value"] = value;
            }
        }
    }
}
