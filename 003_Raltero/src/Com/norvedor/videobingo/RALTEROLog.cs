using System;
using Raltero.Common.Logger;

namespace com.norvedor.videobingo
{
    public class LogException : Exception
    {
        public LogException()
        { }

        public LogException(string message)
            : base(message)
        { }

        public LogException(string message, Exception inner)
            : base(message, inner)
        { }
    }

    /// <summary>
    /// Log exceptions for crashlytics, used to understand the log format.
    /// </summary>
    public class ExceptionsForLogs
    {
        public const string EXC_CONFIG_ERROR = "ConfigNotReceived";
    }

    /// <summary>
    /// Thin static façade over RalteroLog so callers do not depend on that API directly.
    /// </summary>
    public static class VBLog
    {
        public static void LeaveBreadcrumb(string breadcrumb)
        {
            LeaveBreadcrumb("", "", breadcrumb, "");
        }

        public static void LeaveBreadcrumb(string className, string methodName, string messageFormat = "", params object[] formatParams)
        {
            RalteroLog.LeaveBreadcrumbTrail(className, methodName, messageFormat, formatParams);
        }

        public static void LogHandledException(Exception ex)
        {
            RalteroLog.LogHandledException(ex);
        }

        public static void LogHandledException(string message)
        {
            // Wraps the text in a plain Exception so it goes through the same handled-exception
            // path.
            LogHandledException(new Exception(message));
        }

        public static void Clean()
        {           
        }
    }
}
