/*
 * Declares the crash-analytics user flow named SETTINGS for the settings module.
 */
using Frame.Logger.CrashAnalytics;

namespace Raltero.Modules.Settings
{
    public class SettingsCrashAnalyticsFlow
    {
        public static readonly CrashAnalyticsFlow Settings = new CrashAnalyticsFlow("SETTINGS");
    }
}
