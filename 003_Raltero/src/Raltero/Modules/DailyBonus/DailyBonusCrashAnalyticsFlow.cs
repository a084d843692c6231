/*
 * Shared crash-analytics flow, begun when the daily bonus view registers and ended on dispose.
 */
using Frame.Logger.CrashAnalytics;

namespace Raltero.Modules.DailyBonus
{
    public class DailyBonusCrashAnalyticsFlow
    {
        public static readonly CrashAnalyticsFlow DailyBonus = new CrashAnalyticsFlow("DAILY_BONUS");
    }
}
