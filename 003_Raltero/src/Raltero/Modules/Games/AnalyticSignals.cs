/*
 * Defines the string constants used as slot-game analytics event codes and payload keys, plus two
 * signals derived from AnalyticSignal. Each signal passes a fixed category and event name to the
 * base constructor, then fills Data with its arguments. Some keys come from SlotGameDataField and
 * some are inline literals. The constants are static readonly strings, not const, so they are read
 * at run time and cannot serve as switch case labels or attribute arguments.
 */
using Frame.Analytics;

namespace Raltero.Modules.Games
{
    /// <summary>
    /// Event codes naming slot-game interactions, written as upper-case words with no separators.
    /// </summary>
    public static class SlotGameEventCode
    {
        public static readonly string MiniGame = "MINIGAME";
        public static readonly string SkipFanfare = "SKIPFANFARE";
        public static readonly string BigWin = "BIGWIN";
        public static readonly string SlamStop = "SLAMSTOP";
        public static readonly string BonusChoice = "BONUSCHOICE";
        public static readonly string AutoSpin = "AUTOSPIN";
        public static readonly string Paytable = "PAYTABLE";
    }

    /// <summary>
    /// Snake_case keys for analytics payload entries. Some names also appear in SlotGameEventCode
    /// with a different value; for example, SkipFanfare is "SKIPFANFARE" there and "skip_fanfare"
    /// here.
    /// </summary>
    public static class SlotGameDataField {
        public static readonly string Feature = "game_feature";
        public static readonly string FeatureId = "game_feature_id";
        public static readonly string FeatureStartTime = "game_feature_start_time";
        public static readonly string FeatureEndTime = "game_feature_end_time";
        public static readonly string FeatureValue = "game_feature_value";
        public static readonly string FeatureTotal = "game_feature_total";
        public static readonly string AutospinSelected = "autospin_selected";
        public static readonly string AutospinTotal = "autospin_total";
        public static readonly string AutospinLeft = "autospin_left";
        public static readonly string IsFirstSessionSpin = "first_spin_session";
        public static readonly string Bet = "bet";
        public static readonly string Win = "win";
        public static readonly string WinType = "win_type";
        public static readonly string IsSlamStop = "slam_stop";
        public static readonly string SkipFanfare = "skip_fanfare";
        public static readonly string IsBigWin = "big_win";
        public static readonly string IsHugeWin = "huge_win";
        public static readonly string HasScatterGame = "has_scatter";
        public static readonly string WinTierName = "big_win_string";
        public static readonly string BonusId = "bonus_id";
        public static readonly string BonusDescription = "bonus_description";
        public static readonly string SelectedBet = "selected_bet";
        public static readonly string PreviousBet = "previous_bet";
        public static readonly string ActivePaylines = "active_paylines";
        public static readonly string ErrorCode = "error_code";
        public static readonly string ErrorDescription = "error_description";
        public static readonly string DefaultBet = "default_bet";
        public static readonly string MinBet = "min_bet";
        public static readonly string MaxBet = "max_bet"; 
        public static readonly string DefaultBetDelta = "default_bet_delta";
        public static readonly string StartingBet = "starting_bet";
        public static readonly string DefaultBetReason = "default_bet_reason";
        /// <summary>
        /// Key that StartingBetSignal uses for its slotBetCategory argument.
        /// </summary>
        public static readonly string SlotBetCategoryet= "slot_bet_category";
    }
    
    /// <summary>
    /// Reports an A/B test name and leg under category ANALYTICS with event ABTEST. Both keys are
    /// literals, not SlotGameDataField entries.
    /// </summary>
    public class DynamicMathModelSignal : AnalyticSignal {
        public DynamicMathModelSignal(string abTestName, string testLegName) 
            : base("ANALYTICS", "ABTEST") {
            Data.Add("abtest_name", abTestName);
            Data.Add("abtest_leg", testLegName);
        }
    }
    /// <summary>
    /// Records the starting bet along with the coin balance, default bet, the reason for the
    /// default, and the bet category. coins_balance is the only key given here as a literal.
    /// </summary>
    public class StartingBetSignal : AnalyticSignal {
        public StartingBetSignal(long startingBet, 
            long coinsBalance, 
            long defaultBet,
            string defaultBetReason,
            string slotBetCategory)
            : base("ANALYTICS", "STARTING_BET") {
            Data.Add(SlotGameDataField.StartingBet, startingBet);                
            Data.Add("coins_balance", coinsBalance);
            Data.Add(SlotGameDataField.DefaultBet, defaultBet);                
            Data.Add(SlotGameDataField.DefaultBetReason, defaultBetReason);
            Data.Add(SlotGameDataField.SlotBetCategoryet, slotBetCategory);
        }
    }
}
