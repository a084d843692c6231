/*
 * Base for the game's analytics events. It fixes the category to BINGO, passes the code and
 * subcode to AnalyticSignal, then fills shared fields for both balances, the game name, the
 * metagame name and type, and the session id. Subclasses add their own keys after this constructor
 * runs.
 */
using Raltero.Services.Analytics;

namespace com.norvedor.videobingo
{
    public class VBCommonAnalyticsSignal : AnalyticSignal
    {
        public VBCommonAnalyticsSignal(string eventCode, string eventSubcode, long tokenBalance, long creditBalance,
                                        string tlcName, string tlcType, long sessionID)
        : base("BINGO", eventCode, eventSubcode)
        {
            Data.Add("coins_balance", tokenBalance);
            Data.Add("raltero_credits_balance", creditBalance);
            // A constant, identical for every event built through this class.
            Data.Add("game_name", "video_bingo");
            Data.Add("TLCname", tlcName);
            Data.Add("MetagameType", tlcType);
            Data.Add("session_id", sessionID);
        }
    }
}
