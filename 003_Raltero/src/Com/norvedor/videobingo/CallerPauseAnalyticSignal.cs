/*
 * Builds a caller-pause analytics event. The caller supplies the event code, the subcode is always
 * an empty string, and the common balance, metagame and session fields are added on top.
 */
namespace com.norvedor.videobingo
{
    public class CallerPauseAnalyticSignal : VBCommonAnalyticsSignal
    {
        public CallerPauseAnalyticSignal(string eventCode, long tokenBalance, long creditBalance,
                                        string tlcName, string tlcType, long sessionID)
                                        : base(eventCode, "", tokenBalance, creditBalance,
                                                tlcName, tlcType, sessionID)
        {
        }
    }
}
