/*
 * Holds the shared crash-analytics flow tag used for gift operations.
 */
using Raltero.Services.CrashAnalytics;

namespace Raltero.Modules.Gift
{
    public class GiftCrashAnalyticsFlow
    {
        public static readonly CrashAnalyticsFlow Gifts = new CrashAnalyticsFlow("GIFT");
    }
}
