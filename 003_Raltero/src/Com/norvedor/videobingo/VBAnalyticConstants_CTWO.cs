/*
 * Holds the string codes and field names for a second analytics scheme. It has event groups and
 * codes for game open and close, round start and end, and mini-game begin, end and reward, plus
 * speed, pause, restart, button and screen codes with their sub codes. It also has attribute keys
 * for a round's bets, boosts, jackpot, bingo counts and amounts, daubs and collectibles, and
 * values for the ui_element, trigger and from_where fields. VB_ANALYTICS_EVENTS separately lists
 * event identifiers and ends with a count member.
 */
using com.norvedor.videobingo.meta;
using UnityEngine.Assertions.Must;
using UnityEngine.Assertions;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public static class VBAnalyticConstants_CTWO
    {
        
        /// <summary>
        /// There are two groups: VBEventGroup "BINGO" for game events and VBEventEnggGroup further
        /// down.
        /// </summary>
        public const string VBEventGroup = "BINGO";
        public const string VBGameName = "video_bingo";
        public const string VBEventCode_GameOpen = "ENTER";
        public const string VBEventCode_GameClose = "CLOSE";

        public const string VBEventCode_RoundStart = "BINGOB";
        public const string VBEventCode_RoundEnd = "BINGOE";

        public const string VBEventCode_MetaGame = "MINIGAME";
        /// <summary>
        /// These three sub codes go with VBEventCode_MetaGame.
        /// </summary>
        public const string VBEventSubCode_MetaGame_RoundStart = "BEGIN";
        public const string VBEventSubCode_MetaGame_RoundEnd = "END";
        public const string VBEventSubCode_MetaGame_REWARD = "REWARD";

        public const string VBEventEnggGroup = "Engg";

        /// <summary>
        /// GameName and AnalyticField_GameName both hold "game_name"; if one is changed and the
        /// other is not, the same field is sent under two keys.
        /// </summary>
        public const string GameName = "game_name";
        public const string FromWhere = "from_where";

        public const string TRIGGER = "trigger";
        public const string CoinsBalance = "coins_balance";
        public const string CoinsGained = "coins_gained";
        public const string CoinsUsed = "coins_used";

        public const string AnalyticField_GameName = "game_name";
        public const string ATTR_TLCName = "TLCname";
        public const string ATTR_MetagameType = "MetagameType";

        /// <summary>
        /// Several keys here differ from AnalyticConstants in case or wording, for example
        /// "SingleBingoNumber" against "singleBingos", so the two classes cannot be swapped for
        /// each other.
        /// </summary>
        public const string ATTR_SessionID = "session_id";
        public const string ATTR_NUM_CARDS = "numberCards";
        public const string ATTR_BET_PER_CARD = "betCard";
        /// <summary>
        /// Each boost has a pair of keys: a SELECTED key for whether it was chosen and an AMOUNT
        /// key for its quantity.
        /// </summary>
        public const string ATTR_WILD_SELECTED = "WildBalls";
        public const string ATTR_WILD_AMOUNT = "amountWildBalls";
        public const string ATTR_BONUS_SELECTED = "BonusPatterns";
        public const string ATTR_BONUS_AMOUNT = "amountBonusPatterns";
        public const string ATTR_EXTRA_SELECTED = "ExtraPatterns";
        public const string ATTR_EXTRA_AMOUNT = "amountExtraPatterns";
        public const string ATTR_COMBO_SELECTED = "ComboPack";
        public const string ATTR_COMBO_AMOUNT = "amountComboPack";
        public const string ATTR_JACKPOT_QUALIFIES = "qualifyJackpot";
        public const string ATTR_JACKPOT_MIN_BET = "minBetJackpot";
        public const string ATTR_JACKPOT_TOTAL = "totalJackpot";
        public const string ATTR_TOTAL_AMOUNT_START = "totalAmountStart";
        public const string ATTR_TOKENS_WON = "totalWin";
        /// <summary>
        /// Each bingo kind, prize balls and bonus patterns has a Number key for the count here and
        /// a matching Amount key below for the value.
        /// </summary>
        public const string ATTR_SINGLE_BINGOS = "SingleBingoNumber";
        public const string ATTR_DOUBLE_BINGOS = "DoubleBingoNumber";
        public const string ATTR_TRIPLE_BINGOS = "TripleBingoNumber";
        public const string ATTR_MEGA_BINGOS ="MegaBingoNumber";  
        public const string ATTR_PRIZE_BALLS = "PrizeballNumber";
        public const string ATTR_BONUSES = "BonusPatternNumber";
        public const string ATTR_SINGLE_BINGOS_AMOUNT = "SingleBingoAmount";
        public const string ATTR_DOUBLE_BINGOS_AMOUNT = "DoubleBingoAmount";
        public const string ATTR_TRIPLE_BINGOS_AMOUNT = "TripleBingoAmount";
        public const string ATTR_MEGA_BINGOS_AMOUNT = "MegaBingoAmount";
        public const string ATTR_PRIZE_BALLS_AMOUNT = "PrizeballAmount";
        public const string ATTR_BONUSES_AMOUNT = "BonusPatternAmount";
        public const string ATTR_SINGLE_DAUB_USED = "SingleDaubs";
        public const string ATTR_EXTRA_DAUB_USED = "ExtraDaubs";
        public const string ATTR_EXTRA_BALLS_USED = "ExtraBalls";
        public const string ATTR_SINGLE_DAUB_AMOUNT = "amountSingleDaubs";
        public const string ATTR_EXTRA_DAUB_AMOUNT = "amountExtraDaubs";
        public const string ATTR_EXTRA_BALLS_AMOUNT = "amountExtraBalls";
        public const string ATTR_JACKPOT_WON = "JackpotWin";
        /// <summary>
        /// This key and ATTR_COLLECTIBLES_DAUBED further down have different values, so they are
        /// separate fields and not aliases.
        /// </summary>
        public const string ATTR_COLLECTIBLES = "CollectablesDabued";
        public const string ATTR_TOTAL_AMOUNT_END = "totalAmountEnd";
        public const string ATTR_TOTAL_SESSION_AMOUNT = "totalAmount";
        public const string ATTR_BONUS_BALLS = "BonusBalls";
        public const string ATTR_GAME_END= "GameEnd";
        public const string ATTR_LEVEL_ID = "level_id";
        public const string ATTR_SUB_LEVEL_ID = "sub_level_id";

        /// <summary>
        /// By name, SPEED goes with the sub code CHANGE, BUTTON with CLICK and SCREEN with OPEN;
        /// PAUSE and RESTART have no sub code here.
        /// </summary>
        public const string SPEED_EVENT_CODE = "SPEED";
        public const string PAUSE_EVENT_CODE = "PAUSE";
        public const string RESTART_EVENT_CODE = "RESTART";
        public const string BUTTON_EVENT_CODE = "BUTTON";
        public const string SCREEN_EVENT_CODE = "SCREEN";
        public const string SPEED_EVENT_SUB_CODE = "CHANGE";
        public const string BUTTON_EVENT_SUB_CODE = "CLICK";
        public const string SCREEN_EVENT_SUB_CODE = "OPEN";

        
        /// <summary>
        /// UI_ELEMENT is the key, and every UI_ELEMENT_VALUE constant is a value that can be sent
        /// under it.
        /// </summary>
        public const string UI_ELEMENT = "ui_element";
        public const string UI_ELEMENT_VALUE_MAIN_GAME = "main_game";
        public const string UI_ELEMENT_VALUE_META_GAME_INTRO = "metagameIntro";
        public const string UI_ELEMENT_VALUE_META_GAME_COMPLETE = "metagameComplete";
        public const string UI_ELEMENT_VALUE_WAGER_SCREEN = "wager_screen";
        /// <summary>
        /// This value is the same string as FROM_WHERE_META_GAME_LOBY; the two are sent under
        /// different keys.
        /// </summary>
        public const string UI_ELEMENT_VALUE_META_GAME_LOBBY = "metagame_lobby";
        public const string UI_ELEMENT_VALUE_HELP = "help";
        public const string UI_ELEMENT_VALUE_META_GAME = "metagame";
        public const string UI_ELEMENT_VALUE_LEVEL = "level";
        public const string UI_ELEMENT_VALUE_SWAP = "swap";
        

        /// <summary>
        /// These values contain spaces, unlike the snake_case values above.
        /// </summary>
        public const string UI_ELEMENT_VALUE_CALLER_BOARD = "caller board";
        public const string UI_ELEMENT_VALUE_CALLER_HIDE_BOARD = "caller hide board";
        public const string UI_ELEMENT_VALUE_SINGLE_DAUB = "singledaub";
        public const string UI_ELEMENT_VALUE_DOUBLE_DAUB = "doubledaub";
        public const string UI_ELEMENT_VALUE_EXTRA_BALLS = "extraBalls";
        public const string UI_ELEMENT_VALUE_BACK_TO_BINGO = "backToBingo";
        public const string UI_ELEMENT_VALUE_PLAY_AGAIN = "playAgain";
        public const string UI_ELEMENT_VALUE_MENU = "menu";
        /// <summary>
        /// This value and TRIGGER_CONTINUE are both "continue" but are sent under different keys.
        /// </summary>
        public const string UI_ELEMENT_VALUE_CONTINUE = "continue";

        public const string TRIGGER_PLAY_BINGO = "play_bingo";
        public const string TRIGGER_CONTINUE = "continue";

        public const string FROM_WHERE_GAME_LOBBY = "game_lobby";
        public const string FROM_WHERE_IN_GAME = "ingame";
        public const string FROM_WHERE_META_GAME_LOBY = "metagame_lobby";

        
        public const string ATTR_SPEED_LEVEL= "speed_level";
        public const string ATTR_SPEED_CHANGE= "change";
        public const string ATTR_COLLECTIBLES_DAUBED = "collectibles_daubed";


    }

    /// <summary>
    /// Starts at None = 0; many entries come in pairs, an item and its Click event.
    /// </summary>
    public enum VB_ANALYTICS_EVENTS
    {
        None,
        VBMachine,
        BtnPlayBingo,
        NumCards,
        BetPerCard,
        FtueMain,
        FtueTlc,       
        BtnBackToBingo,
        PanelTlcCompletion,
        Metagame,
        PanelSendGifts,
        BtnSendPanelSendGifts,
        BtnHelp,
        Bingo,
        Tokens,
        CallerSpeed,
        GameEnd,
        PowerupEagle,
        PowerupEagleClick,
        PowerupRocket,
        PowerupRocketClick,
        PowerupExtraBalls,
        PowerupExtraBallsClick,
        BoostWildBall,
        BoostWildBallClick,
        BoostBonusPatterns,
        BoostBonusPatternsClick,
        BoostCombo,
        BoostComboClick,
        WildBallsInGame,
        BonusBingos,
        BonusBingosClick,
        BtnSwitchRows,
        BtnShowCallBoard,
        CollectionItem,
        Badge,
        Stage,
        MetaBingo,
        CollectiblesInGame,
        VerifyBingoTimeExceeded,
        ScreenWager,
        ScreenMainGame,
        ScreenMetagame,
        MetaMysterySkipInLevel,
        MetaMysteryHintInLevel,


        /// <summary>
        /// MaxEvents is 45, the number of members above it including None; it stays equal to that
        /// count only while new events are added before it.
        /// </summary>
        MaxEvents

    }
}
