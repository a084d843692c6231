/*
 * Builds a SPEED/CHANGE analytics event that records a speed level and a change value alongside
 * the common fields.
 */
namespace com.norvedor.videobingo
{
    public class CallerSpeedAnalyticsSignal : VBCommonAnalyticsSignal
    {
        public CallerSpeedAnalyticsSignal(long tokenBalance, long creditBalance,
                                        string tlcName, string tlcType, long sessionID,
                                            int speedValue, int speedChange)
                                        : base("SPEED", "CHANGE", tokenBalance, creditBalance,
                                                tlcName, tlcType, sessionID)
        {
            // Both ints are stored exactly as given, so the caller decides whether change is a
            // signed step. Nothing here checks the two values against each other.
            Data.Add("speed_level", speedValue);
            Data.Add("change", speedChange);
        }
    }
}
