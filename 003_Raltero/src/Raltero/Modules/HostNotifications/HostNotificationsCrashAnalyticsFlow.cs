/*
 * Declares one shared static crash analytics flow named HOST_NOTIFICATIONS.
 */
using Frame.Logger.CrashAnalytics;

namespace Raltero.Modules.HostNotifications
{
    public static class HostNotificationsCrashAnalyticsFlow
    {
        public static readonly CrashAnalyticsFlow HostNotifications = new CrashAnalyticsFlow("HOST_NOTIFICATIONS");
    }
}
