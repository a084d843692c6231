/*
 * Holds the crash-analytics flow that marks the force-upgrade prompt.
 */
using Frame.Logger.CrashAnalytics;

namespace Raltero.Modules.ForceUpgrade
{
    public class ForceUpgradeCrashAnalyticsFlow
    {
        public static readonly CrashAnalyticsFlow ForceUpgrade = new CrashAnalyticsFlow("FORCE_UPGRADE");
    }
}
