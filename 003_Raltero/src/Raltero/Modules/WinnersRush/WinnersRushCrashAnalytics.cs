/*
 * Holds the crash-analytics flow that WidgetView.OnMoreClick begins before opening the popup.
 */
using Frame.Logger.CrashAnalytics;

namespace Raltero.Modules.WinnersRush
{
    public class WinnersRushCrashAnalytics
    {
        public static readonly CrashAnalyticsFlow WINNERS_RUSH = new CrashAnalyticsFlow(nameof(WINNERS_RUSH));
    }
}
