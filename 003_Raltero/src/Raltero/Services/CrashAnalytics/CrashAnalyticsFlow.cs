/*
 * Typed constants that name crash-analytics flows: each static instance wraps a fixed name that
 * ToString returns, so a flow is passed as a struct rather than as a loose string.
 */
namespace Raltero.Services.CrashAnalytics {
    public struct CrashAnalyticsFlow {
        /// <summary>
        /// default(CrashAnalyticsFlow), for example an unassigned field, holds null here, so
        /// ToString returns null for it.
        /// </summary>
        private readonly string _value;
        /// <summary>
        /// Public, so flows beyond the listed constants can be built from any string.
        /// </summary>
        public CrashAnalyticsFlow(string value){
            _value = value;
        }
        public override string ToString(){
            return _value;
        }
        public static readonly CrashAnalyticsFlow BOOTSTRAP = new CrashAnalyticsFlow("BOOTSTRAP");
        public static readonly CrashAnalyticsFlow SEAM_UPGRADE_TO_FB = new CrashAnalyticsFlow("SEAM_UPGRADE_TO_FB");
        public static readonly CrashAnalyticsFlow SEAM_LOGIN = new CrashAnalyticsFlow("SEAM_LOGIN");
        public static readonly CrashAnalyticsFlow FB_LOGIN = new CrashAnalyticsFlow("FB_LOGIN");
        public static readonly CrashAnalyticsFlow PURCHASING = new CrashAnalyticsFlow("PURCHASING");
        public static readonly CrashAnalyticsFlow AUTHENTICATION = new CrashAnalyticsFlow("AUTHENTICATION");
        public static readonly CrashAnalyticsFlow TUTORIAL = new CrashAnalyticsFlow("TUTORIAL");
        public static readonly CrashAnalyticsFlow LOYALTY_POPUP = new CrashAnalyticsFlow("LOYALTY_POPUP");
        public static readonly CrashAnalyticsFlow DEAL = new CrashAnalyticsFlow("DEAL");
        public static readonly CrashAnalyticsFlow DOUBLE = new CrashAnalyticsFlow("DOUBLE");
    }
}
