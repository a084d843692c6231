/*
 * Holds the shared crash-analytics flow identifier used to tag purchasing-related reports.
 */
using Frame.Logger.CrashAnalytics;

namespace Frame.Purchases
{
    public static class PurchasesCrashAnalyticsFlow
    {
        public static readonly CrashAnalyticsFlow PURCHASING = new CrashAnalyticsFlow("PURCHASING");
    }
}
