using Frame.Logger.CrashAnalytics;
using Frame.Logger.Firebase;
using System;
using System.IO;
using Debug = UnityEngine.Debug;
using UnityEngine;

namespace Frame.Logger
{   
    /// <summary>
    /// Static front end for all logging. Every call is dropped silently until OnRuntimeInit has set
    /// the logger, except GetUserFlowValue.
    /// </summary>
    public static class RalteroLog
    {
        public static event Action<string, string, string> OnLeaveBreadcrumbTrail;
        
        private static IRalteroLogger ralteroLogger;
        
        
        /// <summary>
        /// This method is executed before the scene load!
        /// We have to set the Logger before it's needed!
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void OnRuntimeInit()
        {
            // Editor logger with Firebase Crashlytics attached, used for all calls from then on.
            ralteroLogger = new RalteroUnityEditorLogger()
                .AddAppAnalyticsLogger(new FirebaseCrashalyticsLogger());
        }
        
        /// <summary>
        /// A Breadcrumb trail is a useful way to record all the events that have happend 
        /// before an exception or crash occured. This is very useful in figuring
        /// out what is happening in analysis of intermittent code. 
        /// </summary>
        /// <param name="message">the breadcrumb log message</param>
        /// <param name="exceptionClass">Automaticly filled, no need to input parameter.</param>
        /// <param name="methodname">Automaticly filled, no need to input parameter.</param> 
        [System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        public static void LeaveBreadcrumbTrail(string message, [System.Runtime.CompilerServices.CallerFilePath] string exceptionClass = "", [System.Runtime.CompilerServices.CallerMemberName] string methodname = "" ,params object[] args)
        {
            // Only the file name without folder or extension is forwarded as the caller name.
            var fileName =Path.GetFileNameWithoutExtension(exceptionClass);
            ralteroLogger?.LeaveBreadcrumbTrail(fileName, methodname, message, args);
            // Subscribers get the raw message without args applied.
            OnLeaveBreadcrumbTrail?.Invoke(fileName, methodname, message);
        }
        
        /// <summary>
        /// A Breadcrumb trail is a useful way to record all the events that have happend 
        /// before an exception or crash occured. This is very useful in figuring
        /// out what is happening in analysis of intermittent code. 
        /// </summary>
        /// <param name="exceptionClass">Automaticly filled, no need to input parameter.</param>
        /// <param name="methodname">Automaticly filled, no need to input parameter.</param>
        public static void LeaveBreadcrumbTrail([System.Runtime.CompilerServices.CallerFilePath] string exceptionClass = "", [System.Runtime.CompilerServices.CallerMemberName] string methodname = "" )
        {
            var fileName =Path.GetFileNameWithoutExtension(exceptionClass);
            ralteroLogger?.LeaveBreadcrumbTrail(fileName, methodname, string.Empty);
            OnLeaveBreadcrumbTrail?.Invoke(fileName, methodname, string.Empty);
        }
        
        /// <summary>
        /// Use this logger to log all exceptions you handled in your code. 
        /// </summary>
        public static void LogHandledException(Exception exception)
        {
            ((IRalteroAppAnalyticsLogger)ralteroLogger)?.LogHandledException(exception);
        }
        
        /// <summary>
        /// use this command to log the current username. Do this after login.
        /// </summary>
        public static void SetUserName(string username)
        {
            ralteroLogger?.SetUserName(username);
        }
        
        /// <summary>
        /// Use this the start RALTERO marketing user flows.
        /// </summary>
        public static void BeginUserFlow(CrashAnalyticsFlow userFlowName)
        {
            ralteroLogger?.BeginUserFlow(userFlowName.ToString());
        }
        
        /// <summary>
        ///Use this the complete RALTERO marketing user flows.
        /// </summary>
        public static void EndUserFlow(CrashAnalyticsFlow userFlowName)
        {
            ralteroLogger?.EndUserFlow(userFlowName.ToString());
        }
        
        
        /// <summary>
        /// Use this the mark RALTERO marketing user as failed.
        /// </summary>
        public static void FailUserFlow(CrashAnalyticsFlow userFlowName)
        {
            ralteroLogger?.FailUserFlow(userFlowName.ToString());
        }
        
        
        /// <summary>
        /// Use this the cancel RALTERO marketing user flows.
        /// </summary>
        public static void CancelUserFlow(CrashAnalyticsFlow userFlowName)
        {
            ralteroLogger?.CancelUserFlow(userFlowName.ToString());
        }
        
        /// <summary>
        /// Set an custom integer value on the crashalytics log.
        /// Userfull for playerwins or whatever data you want to log.
        /// </summary>
        public static void SetUserFlowValue(CrashAnalyticsFlow userFlowName, int value)
        {
            ralteroLogger?.SetUserFlowValue(userFlowName.ToString(), value);
        }
        
        /// <summary>
        /// Get the flow value, the last known integer value.
        /// </summary>
        public static int GetUserFlowValue(CrashAnalyticsFlow userFlowName)
        {
            // No null check here, unlike the other calls: it throws if called before the logger is
            // set.
            return ralteroLogger.GetUserFlowValue(userFlowName.ToString());
        }
        
        /// <summary>
        /// Use this to log debug messages.
        /// </summary>
        public static void LogDebug(string messageFormat, params object[] parameters)
        {
            ralteroLogger?.LogDebug(messageFormat, parameters);
        }

        /// <summary>
        /// Use this to log warnings.
        /// </summary>
        public static void LogWarning(string message, params object[] formatParams)
        {
            // Empty class and method names mark a warning without a known source.
            LogWarning(string.Empty, string.Empty, message, formatParams);
        }
        
        /// <summary>
        /// Use this to log warnings with the class and method they come from.
        /// </summary>
        public static void LogWarning(string className, string methodName, string messageFormat, params object[] formatParams)
        {
            ralteroLogger?.LogWarning(className, methodName, messageFormat, formatParams);
        }

        /// <summary>
        /// Use this to log errors.
        /// </summary>
        public static void LogError(string message, params object[] formatParams)
        {
            LogError(string.Empty, string.Empty, message, formatParams);
        }
        
        /// <summary>
        /// Use this to log errors with the class and method they come from.
        /// </summary>
        public static void LogError(string className, string methodName, string messageFormat, params object[] formatParams)
        {
            ralteroLogger?.LogError(className, methodName, messageFormat, formatParams);
        }

        /// <summary>
        /// Use this to log stuff related to ads.
        /// </summary>
        public static void AdsLog(string messageFormat, params object[] parameters)
        {
            ralteroLogger?.AdsLog(messageFormat, parameters);
        }
    }
    
}
