/*
 * Echoes log calls to the Unity console, wrapped in color rich-text tags, and then passes them on
 * to RalteroBaseLogger. It declares no constructor, so the base's parameterless one runs and
 * leaves the log4net logger unset. The base calls then reach only an attached analytics logger and
 * the base's own Debug.Log for user flows. Each override builds its console text with GetLogString
 * and returns early when that text is empty.
 */
using System;
using UnityEngine;

namespace Frame.Logger
{
    public class RalteroUnityEditorLogger : RalteroBaseLogger
    {
        private const string ADS_TEXT_DBG = "<color=cyan>{0}</color>";
        private const string RICH_TEXT_DBG = "<color=green>{0}</color>";
        private const string RICH_TEXT_WARN = "<color=yellow>{0}</color>";
        private const string RICH_TEXT_ERROR = "<color=red>{0}</color>";

        public override void AdsLog(string message, params object[] parameters)
        {
            // Under the WARNING level set by the base constructor this returns, so AdsLog prints
            // nothing; LogDebug behaves the same way.
            if (this.appliedLogLevel > LogLevel.DEBUG)
            {
                return;
            }

            string logString = string.Empty;
            // With empty class and method the text starts with ":: - ", so the message "hi" is
            // shown in cyan as ":: - hi".
            logString = base.GetLogString(string.Empty, string.Empty, message, parameters);
            if (string.IsNullOrEmpty(logString))
            {
                return;
            }
            Debug.Log(String.Format(ADS_TEXT_DBG, logString));
            base.AdsLog(message, parameters);
        }
        
        public override void LogDebug(string message, params object[] parameters)
        {
            if (this.appliedLogLevel > LogLevel.DEBUG)
            {
                return;
            }

            string logString = string.Empty;
            logString = base.GetLogString(string.Empty, string.Empty, message, parameters);
            if (string.IsNullOrEmpty(logString))
            {
                return;
            }
            Debug.Log(String.Format(RICH_TEXT_DBG, logString));
            base.LogDebug(message, parameters);
        }

        public override void LeaveBreadcrumbTrail(string className, string methodName, string message,
            params object[] formatParams)
        {
            // The text is built with the caller's class and method: class A, method B and message
            // "x" print "BREAD CRUMB -> A::B - x".
            string logString = GetLogString(className, methodName, message, formatParams);
            if (string.IsNullOrEmpty(logString))
            {
                return;
            }

            Debug.Log(String.Format(BREAD_CRUMB_FORMAT, logString));
            base.LeaveBreadcrumbTrail(className, methodName, message, formatParams);
        }

        public override void LogHandledException(Exception exception, string className, string methodName,
            string message,
            params object[] formatParams)
        {
            string logString = GetLogString(className, methodName, message, formatParams);
            // The shorter base overloads pass empty class, method and message into this override,
            // so those calls print nothing and are not forwarded; a null exception is dropped too.
            if (string.IsNullOrEmpty(logString) || exception == null)
            {
                return;
            }
            
            Debug.Log(String.Format(HANDLED_EXCEPTION_FORMAT, logString));
            if (exception != null)
            {
                Debug.LogException(exception);
            }
            base.LogHandledException(exception, className, methodName, message, formatParams);
        }

        public override void LogWarning(string className, string methodName, string message,
            params object[] formatParams)
        {
            if (this.appliedLogLevel > LogLevel.WARNING)
            {
                return;
            }

            // The class and method are not passed to GetLogString, so the console text is ":: - "
            // plus the message; warnings and errors both use Debug.Log rather than Unity's warning
            // or error calls.
            string logString = base.GetLogString(string.Empty, string.Empty, message, formatParams);
            if (string.IsNullOrEmpty(logString))
            {
                return;
            }
            
            Debug.Log(String.Format(RICH_TEXT_WARN, logString));
            base.LogWarning(className, methodName, message, formatParams);
        }


        public override void LogError(string className, string methodName, string messageFormat, params object[] formatParams)
        {
            // There is no level check, so an error is shown whenever its built text is non-empty.
            string logString = base.GetLogString(string.Empty, string.Empty, messageFormat, formatParams);
            if (string.IsNullOrEmpty(logString))
            {
                return;
            }
            Debug.Log(String.Format(RICH_TEXT_ERROR, logString));
            base.LogError(className, methodName, messageFormat, formatParams);
        }
    }
}
