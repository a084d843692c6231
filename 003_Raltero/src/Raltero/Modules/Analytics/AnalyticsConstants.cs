/*
 * Holds the fixed string vocabulary for analytics: three separate sets of event labels (codes,
 * groups and subcodes), the keys for datapoint fields, and IGamesAnalyticsAggregator, which
 * supplies a set of game datapoints as a string-to-object map. The static classes hold only const
 * strings and share no state, so nothing needs initialising and there is no call order. C# copies
 * const values into each compiled caller, so a changed string takes effect at a referencing site
 * only after that site is recompiled.
 */
using System.Collections.Generic;                                           // Dictionary
using UnityEngine;

namespace Raltero.Modules.Analytics
{

    /// <summary>
    /// Codes are upper-case words run together with no separator, so values such as CHANGETAB or
    /// OUTOFTOKENS must be matched whole. Nine of these strings (BEGIN, SCREEN, COMPLETE, SUCCESS,
    /// FAIL, SHOW, CLICK, CLOSE, REWARD) equal AnalyticEventSubcode values, so a bare string does
    /// not show which set it came from.
    /// </summary>
    public static class AnalyticEventCode
    {
        public const string Begin = "BEGIN";
        public const string AssetDownload = "ASSETDOWNLOAD";
        public const string Screen = "SCREEN";
        public const string Button = "BUTTON";
        public const string Complete = "COMPLETE";
        public const string Timeout = "TIMEOUT";
        public const string Trigger = "TRIGGER";
        public const string Configuration = "CONFIGURATION";
        public const string Enter = "ENTER";
        public const string Fail = "FAIL";
        public const string Success = "SUCCESS";
        public const string Show = "SHOW";
        public const string Click = "CLICK";
        public const string Close = "CLOSE";
        public const string ChangeTab = "CHANGETAB";
        public const string Reward = "REWARD";
        public const string Purchase = "PURCHASE";
        public const string Finish = "FINISH";
        public const string ChangeScreen = "CHANGESCREEN";
        public const string Prebootstrap = "PREBOOTSTRAP";
        public const string Played = "PLAYED";
        public const string OutOfTokens = "OUTOFTOKENS";
        public const string SlotSpin = "SLOTSPIN";
        public const string FirstSpin = "FIRSTSPIN";
        public const string Bet = "BET";
        public const string ServerError = "SERVERERROR";
        public const string ABTest = "ABTEST";
        /// <summary>
        /// Unlike the other codes, this value keeps an underscore (STARTING_BET), so a code cannot
        /// be rebuilt by upper-casing its constant name.
        /// </summary>
        public const string StartingBet = "STARTING_BET";
    }

    public static class AnalyticEventGroup
    {
        public const string Engineering = "ENGINEERING";
        public const string MTF = "MTF";
        public const string ANALYTICS = "ANALYTICS";
    }

    /// <summary>
    /// Subcodes reuse several code strings; OPEN, CANCEL, END, EXTRA, CHANGE, READY, STATUS and
    /// RETRY appear only here.
    /// </summary>
    public static class AnalyticEventSubcode
    {
        public const string Open = "OPEN";
        public const string Complete = "COMPLETE";
        public const string Close = "CLOSE";
        public const string Click = "CLICK";
        public const string Success = "SUCCESS";
        public const string Fail = "FAIL";
        public const string Begin = "BEGIN";
        public const string Cancel = "CANCEL";
        public const string End = "END";
        public const string Extra = "EXTRA";
        public const string Reward = "REWARD";
        public const string Change = "CHANGE";
        public const string Ready = "READY";
        public const string Status = "STATUS";
        public const string Show = "SHOW";
        public const string Screen = "SCREEN";
        public const string Retry = "RETRY";
    }

    /// <summary>
    /// Keys are lower snake_case. C# string equality is case-sensitive by default, so Trigger here
    /// ("trigger") is a different string from AnalyticEventCode.Trigger ("TRIGGER") even though the
    /// constant names match.
    /// </summary>
    public static class AnalyticFieldKey
    {
        public const string AppMode = "app_mode";
        /// <summary>
        /// From here on, constant names and key text often diverge. TokenBalance holds
        /// coins_balance, and MedallionBalance, MedallionsGained and Medallions use an mmachine_
        /// prefix, so trace a field in data by its value, not its name.
        /// </summary>
        public const string TokenBalance = "coins_balance";
        public const string MedallionBalance = "mmachine_balance";
        public const string UserId = "user_id";
        public const string Platform = "platform";
        public const string OS = "operating_system";
        public const string Language = "language";
        public const string Country = "country";
        public const string ClientTimezone = "client_timezone";
        public const string LoadMS = "load_ms";
        public const string UIElement = "ui_element";
        public const string FromWhere = "from_where";
        public const string Trigger = "trigger";
        public const string GameSession = "game_session";
        public const string SublobbyId = "sublobby_id";
        public const string LoginType = "login_type";
        public const string GuestOption = "guest_option";
        public const string Level = "level";
        public const string LevelPercentage = "level_percentage";
        public const string MMLevel = "mm_level";
        public const string MMLevelPercentage = "mm_level_percentage";
        public const string Error = "error";
        public const string ErrorCode = "error_code";
        public const string ErrorDescription = "error_description";
        public const string GameName = "game_name";
        public const string GameType = "game_type";
        public const string PopupID = "popup_id";
        public const string TimerLeftMs = "timer_left_ms";
        //Profile Root
        public const string Tier = "tier";
        public const string Rank = "rank";
        public const string Points = "points";
        public const string TotalPoints = "total_points";
        public const string RewardDate = "reward_date";
        public const string OutstandingPrizes = "outstanding_prizes";
        public const string MaxPrize = "max_prize";
        public const string MillionaireMachineJackpot = "mmachine_jackpot";
        public const string TournamentLive = "tournament_live";
        public const string TournamentEnabled = "tournament_enabled";
        public const string CoinsGained = "coins_gained";
        public const string CoinsUsed = "coins_used";
        public const string MedallionsGained = "mmachine_gained";
        public const string CoinsBaseAmount = "coins_base_amount";
        public const string Multiplier = "multiplier";
        public const string UsdAmount = "usd_amount";
        public const string CoinsTotalAmount = "coins_total_amount";
        public const string Medallions = "mmachine_medallions";
        public const string ProductId = "product_id";
        public const string RealCurrency = "real_currency";
        public const string CurrencyAmount = "currency_amount";
        public const string TapArea = "tap_area";
        public const string TransactionId = "transaction_id";

        //Bingo
        public const string NumberCards = "number_cards";
        public const string BetCard = "bet_card";
        public const string ExtraPatterns = "extra_patterns";
        public const string BonusPatterns = "bonus_patters";
        public const string WildBalls = "wild_balls";
        public const string ComboPack = "combo_pack";
        public const string SpeedLevel = "speed_level";
        public const string SpeedChange = "speed_change";
        public const string SingleBingo = "single_bingo";
        public const string DoubleBingo = "double_bingo";
        public const string TripleBingo = "triple_bingo";
        public const string MegaBingo = "mega_bingo";
        public const string TotalBingos = "total_bingos";
        public const string TotalDaubs = "total_daubs";
        public const string MissedDaubs = "missed_daubs";

        // Slot analytics
        public const string Jackpot = "jackpot";
        public const string JackpotEnabled = "jackpot_enabled";
        /// <summary>
        /// These jackpot keys reorder their words: JackpotQualified is qualify_jackpot, JackpotWin
        /// is win_from_jackpot, JackpotType is jackpot_type_won and JackpotSeed is
        /// seed_value_of_jackpotwin.
        /// </summary>
        public const string JackpotQualified = "qualify_jackpot";
        public const string JackpotWin = "win_from_jackpot";
        public const string JackpotType = "jackpot_type_won";
        public const string JackpotSeed = "seed_value_of_jackpotwin";
        /// <summary>
        /// FeatureId holds game_feature_id and BetZoneId holds betsize_tier; neither value follows
        /// from its constant name.
        /// </summary>
        public const string FeatureId = "game_feature_id";
        public const string BetZoneId = "betsize_tier";

        // Mathmodel AB test
        public const string ABTestName = "abtest_name";
        public const string ABTestLeg = "abtest_leg";

        // Servererror
        public const string Message = "message";
    }

    /// <summary>
    /// Datapoints come back as object values, so numbers arrive boxed and must be unboxed with the
    /// exact stored type; for example, a boxed long cast straight to int throws
    /// InvalidCastException.
    /// </summary>
    public interface IGamesAnalyticsAggregator
    {
        Dictionary<string, object> GetGamesCommonDatapoints();
    }
}
