/*
 * Adapts app-side logging calls to the Frame logger. Most methods pass their arguments straight
 * through, while the user-flow methods rebuild each flow as a Frame CrashAnalyticsFlow from its
 * ToString text.
 */
using Raltero.Services.CrashAnalytics;
using System;
using System.Runtime.CompilerServices;

namespace Raltero.Common.Logger
{
	/// <summary>
	/// Static facade that forwards every call to Frame.Logger.RalteroLog.
	/// </summary>
	public static class RalteroLog
	{
		/// <summary>
		/// When a caller omits them, the compiler fills caller with the source file path and method
		/// with the calling member's name.
		/// </summary>
		public static void LeaveBreadcrumbTrail(string message = "", [CallerFilePathAttribute] string caller = "", [CallerMemberName] string method = "", params object[] formatParams)
		{
            Frame.Logger.RalteroLog.LeaveBreadcrumbTrail(message, caller, method, formatParams);
        }

        public static void LogDebug(string messageFormat, params object[] parameters)
		{
            Frame.Logger.RalteroLog.LogDebug(messageFormat, parameters);
        }

        public static void LogError(string message, params object[] formatParams)
        {
            // The two leading string arguments are sent as empty strings, and only the message and
            // its format parameters carry content.
            Frame.Logger.RalteroLog.LogError(string.Empty, string.Empty, message, formatParams);
        }

		public static void BeginUserFlow(CrashAnalyticsFlow userFlowName)
		{
            // The flow is converted by its ToString text, so any flow whose text is identical maps
            // to the same Frame flow.
            Frame.Logger.RalteroLog.BeginUserFlow(new Frame.Logger.CrashAnalytics.CrashAnalyticsFlow(userFlowName.ToString()));
        }

		public static void EndUserFlow(CrashAnalyticsFlow userFlowName)
		{
            Frame.Logger.RalteroLog.EndUserFlow(new Frame.Logger.CrashAnalytics.CrashAnalyticsFlow(userFlowName.ToString()));
        }

		public static void LogHandledException(Exception exception)
		{
            Frame.Logger.RalteroLog.LogHandledException(exception);
        }

		public static void AdsLog(string messageFormat, params object[] parameters)
		{
            Frame.Logger.RalteroLog.AdsLog(messageFormat, parameters);
        }
	}
}
