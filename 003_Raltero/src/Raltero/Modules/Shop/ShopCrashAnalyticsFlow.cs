/*
 * Shared crash-analytics flow, tagged "SHOPPING", for shop-related reports.
 */
using Frame.Logger.CrashAnalytics;

namespace Raltero.Modules.Shop
{
    public static class ShopCrashAnalyticsFlow
    {
        public static readonly CrashAnalyticsFlow Shopping = new CrashAnalyticsFlow("SHOPPING");
    }
}
