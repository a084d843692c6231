/*
 * Named crash-analytics user flows for the legal popups; GDPRPopupView begins and ends the GDPR
 * flow.
 */
using Frame.Logger.CrashAnalytics;

namespace Raltero.Modules.Legal
{
    public static class LegalCrashAnalyticsFlow
    {
        public static readonly CrashAnalyticsFlow GDPR = new CrashAnalyticsFlow("GDPR");
        public static readonly CrashAnalyticsFlow TermsOfService = new CrashAnalyticsFlow("TERMS_OF_SERVICE");

    }
}
