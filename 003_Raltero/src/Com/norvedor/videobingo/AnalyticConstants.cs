/*
 * Holds the string names for a session analytics event: an event type with two verbs (start and
 * summary), the attribute keys for the session's game, cards, bets, boosts, jackpot, wins, bingo
 * counts, daubs and collectibles, and the values a boost attribute may take. All members are const
 * strings, so the C# compiler copies each value into every assembly that uses it at build time.
 * Changing a value here therefore takes effect only where callers are rebuilt.
 */
namespace com.norvedor.videobingo
{
public static class AnalyticConstants
{
    /// <summary>
    /// EVENT_TYPE names the event, and one of the two verbs below goes with it to mark the start or
    /// the summary of a session.
    /// </summary>
    public const string EVENT_TYPE = "Session";
    public const string EVENT_VERB_START = "Start";
    public const string EVENT_VERB_SUMMARY = "Summary";

    public const string ATTR_GAME_ID = "gameId";
    public const string ATTR_SESSIONID = "session_id";
    public const string ATTR_NUM_CARDS = "numberCards";
    public const string ATTR_BET_PER_CARD = "betCard";
    public const string ATTR_BOOSTS_USED = "boosts";
    public const string ATTR_JACKPOT_QUALIFIES = "qualifyJackpot";
    public const string ATTR_JACKPOT_MIN_BET = "minBetJackpot";
    public const string ATTR_JACKPOT_TOTAL = "totalJackpot";
    public const string ATTR_TOKENS_WON = "totalWin";
    public const string ATTR_SINGLE_BINGOS = "singleBingos";
    public const string ATTR_DOUBLE_BINGOS = "doubleBingos";
    public const string ATTR_TRIPLE_BINGOS = "trippleBingos";
    public const string ATTR_MEGA_BINGOS = "megaBingos";
    public const string ATTR_PRIZE_BALLS = "prizeBalls";
    public const string ATTR_BONUSES = "bonus";
    public const string ATTR_SINGLE_DAUB_USED = "singleDaubs";
    public const string ATTR_EXTRA_DAUB_USED = "extraDaubs";
    public const string ATTR_EXTRA_BALLS_USED = "extraBalls";
    public const string ATTR_JACKPOT_WON = "JackpotWin";
    public const string ATTR_COLLECTIBLES = "collectibles";
    public const string ATTR_META_GAME_COMPLETE = "MetaGameComplete";

    /// <summary>
    /// The ATTR_VALUE_BOOST constants are attribute values, not attribute keys; "none" stands for a
    /// session with no boost selected.
    /// </summary>
    public const string ATTR_VALUE_BOOST_NONE_SELECTED = "none";
    public const string ATTR_VALUE_BOOST_WILDBALLS = "wildBalls";
    public const string ATTR_VALUE_BOOST_BONUS_PATTERN = "bonusPatterns";
    public const string ATTR_VALUE_BOOST_EXTRA_PATTERN = "extraPatterns";
    public const string ATTR_VALUE_BOOST_COMBO_PACK = "comboPack";
}
}
