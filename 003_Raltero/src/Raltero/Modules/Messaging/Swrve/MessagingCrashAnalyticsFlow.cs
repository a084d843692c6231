/*
 * Holds shared, read-only crash-analytics flow identifiers for the messaging code, each built once
 * from a fixed name; the campaign popup view begins and ends the IappPopup flow around its own
 * lifetime.
 */
using Frame.Logger.CrashAnalytics;

namespace Raltero.Modules.Messaging.Swrve
{
    public class MessagingCrashAnalyticsFlow
    {
        public static readonly CrashAnalyticsFlow MessagingSetup = new CrashAnalyticsFlow("MESSAGING_SETUP");
        public static readonly CrashAnalyticsFlow IamEvent = new CrashAnalyticsFlow("IAM_EVENT");
        public static readonly CrashAnalyticsFlow IappPopup = new CrashAnalyticsFlow("INAPP_POPUP");
        public static readonly CrashAnalyticsFlow AnnouncementSetup = new CrashAnalyticsFlow("ANNOUNCEMENT_SETUP");
        public static readonly CrashAnalyticsFlow AnnouncementsShow = new CrashAnalyticsFlow("SHOW_ANNOUNCEMENTS");
    }
}
