/*
 * Holds fixed CrashAnalyticsFlow instances, one for each app stage, each built from an upper-case
 * name. The static readonly fields are created once, when the class is first used, and shared by
 * every reader.
 */
using Frame.Logger.CrashAnalytics;

namespace Raltero.Common.Orchestration
{
    public  class OrchestrationCrashAnalyticsFlow
    {
        /// <summary>
        /// Each name passed here becomes the flow's identity. Two flows built from the same text
        /// are treated alike wherever flows are matched by their text.
        /// </summary>
        public static readonly CrashAnalyticsFlow Bootstrap = new CrashAnalyticsFlow("BOOTSTRAP");
        public static readonly CrashAnalyticsFlow LoadingDashboard = new CrashAnalyticsFlow("LOADING_DASHBOARD");
        /// <summary>
        /// This text matches the name AppOrchestrator sends when it redirects LOAD_DASHBOARD.
        /// </summary>
        public static readonly CrashAnalyticsFlow LoadingDashboardInternal = new CrashAnalyticsFlow("LOADING_DASHBOARD_INTERNAL");
        public static readonly CrashAnalyticsFlow Dashboard = new CrashAnalyticsFlow("DASHBOARD");
        public static readonly CrashAnalyticsFlow LoadingMillionaireMachine = new CrashAnalyticsFlow("LOADING_MILLIONAIRE_MACHINE");
        public static readonly CrashAnalyticsFlow MillionaireMachine = new CrashAnalyticsFlow("MILLIONAIRE_MACHINE");
        public static readonly CrashAnalyticsFlow Logout = new CrashAnalyticsFlow("LOGOUT");
        public static readonly CrashAnalyticsFlow Reload = new CrashAnalyticsFlow("RELOAD");
        public static readonly CrashAnalyticsFlow LoadGame = new CrashAnalyticsFlow("LOAD_GAME");
        public static readonly CrashAnalyticsFlow GameSession = new CrashAnalyticsFlow("GAME_SESSION");
        public static readonly CrashAnalyticsFlow GameDispose = new CrashAnalyticsFlow("GAME_DISPOSE");
        public static readonly CrashAnalyticsFlow LoadSublobby = new CrashAnalyticsFlow("LOAD_SUBLOBBY");
        public static readonly CrashAnalyticsFlow SublobbySession = new CrashAnalyticsFlow("SUBLOBBY_SESSION");
        public static readonly CrashAnalyticsFlow SublobbyDispose = new CrashAnalyticsFlow("SUBLOBBY_DISPOSE");
    }
}
