/*
 * Shared crash-analytics flow that the presenter begins, ends or fails around a bonus claim.
 */
using Frame.Logger.CrashAnalytics;

namespace Raltero.Modules.HourlyBonus
{
    public static class HourlyBonusCrashAnalytics
    {
        public readonly static CrashAnalyticsFlow HOURLY_BONUS_CLAIM = new CrashAnalyticsFlow("HOURLY_BONUS_CLAIM");
    }
}
