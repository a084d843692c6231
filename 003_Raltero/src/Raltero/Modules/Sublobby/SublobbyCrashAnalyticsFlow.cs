/*
 * Declares a shared crash analytics flow labelled "SUBLOBBY".
 */
using Frame.Logger.CrashAnalytics;

namespace Raltero.Modules.Sublobby
{
	public class SublobbyCrashAnalyticsFlow
	{
		public static readonly CrashAnalyticsFlow Sublobby = new CrashAnalyticsFlow("SUBLOBBY");
	}
}
