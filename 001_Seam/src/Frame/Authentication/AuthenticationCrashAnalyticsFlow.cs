/*
 * Gives each login and account-upgrade step of authentication one fixed CrashAnalyticsFlow tag,
 * built once from its string key and shared as a static read-only instance.
 */
using Frame.Logger.CrashAnalytics;

namespace Frame.Authentication
{
    /// <summary>
    /// Crash-log flow tags for the login and account-upgrade steps of AuthenticationService.
    /// </summary>
    public class AuthenticationCrashAnalyticsFlow
    {
        public static readonly CrashAnalyticsFlow AppleLogin = new CrashAnalyticsFlow("APPLE_LOGIN");
        public static readonly CrashAnalyticsFlow FbLogin = new CrashAnalyticsFlow("FB_LOGIN");
        public static readonly CrashAnalyticsFlow SeamLogin = new CrashAnalyticsFlow("SEAM_LOGIN");
        /// <summary>
        /// The keys are plain upper-case strings, so each one must stay unique for log entries to
        /// be told apart.
        /// </summary>
        public static readonly CrashAnalyticsFlow SeamPrebootstrap = new CrashAnalyticsFlow("SEAM_PREBOOTSTRAP");
        public static readonly CrashAnalyticsFlow SeamUpgradeToApple = new CrashAnalyticsFlow("SEAM_UPGRADE_TO_APPLE");
        public static readonly CrashAnalyticsFlow SeamUpgradeToFb = new CrashAnalyticsFlow("SEAM_UPGRADE_TO_FB");
    }
}
