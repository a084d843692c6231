/*
 * Routes app logging to a log4net logger and can forward analytics calls (breadcrumbs, handled
 * exceptions, user name, user flows) to a second IRalteroAppAnalyticsLogger added with
 * AddAppAnalyticsLogger. The XmlElement constructor configures log4net, either from the element or
 * from a built-in rolling-file setup, and creates the internal logger. The parameterless
 * constructor leaves that logger null, so every internalLogger?. call is skipped. Level filtering
 * happens here through appliedLogLevel before log4net is reached. One StringBuilder is reused by
 * the formatting methods, each clearing it first and converting it to a string before returning.
 */
using System;
using Debug = UnityEngine.Debug;
using UnityEngine;
using System.Text;
using System.Xml;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using System.IO;
using ModestTree;

namespace Frame.Logger
{
    public class RalteroBaseLogger : IRalteroLogger, IRalteroAppAnalyticsLogger
    {
        /// <summary>
        /// Optional second sink; every forwarding call checks it for null, so nothing is forwarded
        /// until AddAppAnalyticsLogger has been called.
        /// </summary>
        private IRalteroAppAnalyticsLogger appAnalyticsLogger;
        private ILog internalLogger;

        protected const string BREAD_CRUMB_FORMAT = "BREAD CRUMB -> {0}";
        protected const string HANDLED_EXCEPTION_FORMAT = "HANDLED EXCEPTION ->  {0}";
        /// <summary>
        /// The step goes in {0} and the flow name in {1}: step BEGAN for flow Login gives "USER
        /// FLOW -&gt; [Login] - BEGAN".
        /// </summary>
        protected const string USER_FLOW_FORMAT = "USER FLOW -> [{1}] - {0}";
        protected const string USER_FLOW_BEGAN = "BEGAN";
        protected const string USER_FLOW_ENDED = "ENDED";
        protected const string USER_FLOW_FAILED = "FAILED";
        protected const string USER_FLOW_CANCELLED = "CANCELLED";
        /// <summary>
        /// SetUserFlowValue joins these around the flow name and value: flow Login with 3 gives
        /// "USER FLOW VALUE [Login] Value=3".
        /// </summary>
        protected const string USER_FLOW_MESSAGE_1 = "USER FLOW VALUE [";
        protected const string USER_FLOW_MESSAGE_2 = "] Value=";

        /// <summary>
        /// Lowest severity that is written; anything below it is dropped before any formatting. In
        /// this class only SetLogLevel assigns it, and it sets WARNING.
        /// </summary>
        protected LogLevel appliedLogLevel;

        /// <summary>
        /// GetLogString uses these when the class or method name is null or empty; because they are
        /// empty, only the separators appear.
        /// </summary>
        protected string UNKNOWN_CLASS = string.Empty;
        protected string UNKNOWN_METHOD = string.Empty;

        /// <summary>
        /// Shared by GetLogString, SetUserFlowValue, AdsLog, LogDebug and LogWarning; each one
        /// clears it before appending.
        /// </summary>
        protected StringBuilder messageBuilder = new StringBuilder();

        #region Constructors
        
        public RalteroBaseLogger(XmlElement configElement)
        {
            // Configure already assigns internalLogger by type; the next line replaces it with the
            // logger named "default" from the same repository.
            Configure(configElement);
            internalLogger = LogManager.GetLogger("default");
            SetLogLevel();
        }
        
        /// <summary>
        /// No log4net setup happens here, so internalLogger stays null and only the analytics
        /// logger and Unity console calls produce output.
        /// </summary>
        public RalteroBaseLogger()
        {
            SetLogLevel();
        }

        #endregion

        private void SetLogLevel()
        {
            // With WARNING applied, LogDebug and AdsLog return at once, while LogWarning and
            // LogError still write.
            appliedLogLevel = LogLevel.WARNING;
        }
        
        /// <summary>
        /// Replaces any analytics logger set earlier and returns this, so the call can be chained
        /// onto construction.
        /// </summary>
        public RalteroBaseLogger AddAppAnalyticsLogger(IRalteroAppAnalyticsLogger crashlyticsLogger)
        {
            appAnalyticsLogger = crashlyticsLogger;
            return this;
        }

        #region IRalteroAppAnalyticsLogger

        public virtual void LeaveBreadcrumbTrail(string message, params object[] formatParams)
        {
            // The four-argument overload is virtual, so a subclass override of it also handles
            // this shorter call.
            LeaveBreadcrumbTrail(string.Empty, string.Empty, message, formatParams);
        }

        public virtual void LeaveBreadcrumbTrail(string className, string methodName, string message,
            params object[] formatParams)
        {
            // The same text goes to log4net at Info and to the analytics logger as a breadcrumb;
            // if class, method and message are all empty, that text is an empty string.
            var logString = GetLogString(className, methodName, message, formatParams);
            internalLogger?.Info(logString);
            appAnalyticsLogger?.LeaveBreadcrumb(logString);
        }

        public virtual void LogHandledException(Exception exception)
        {
            // Chains down to the five-argument overload with empty class, method and message, so
            // GetLogString yields an empty string and only the exception carries information.
            LogHandledException(exception, string.Empty);
        }

        public virtual void LogHandledException(Exception exception, string message, params object[] formatParams)
        {
            LogHandledException(exception, string.Empty, string.Empty, message, formatParams);
        }

        public virtual void LogHandledException(Exception exception, string className, string methodName, string message,
            params object[] formatParams)
        {
            var logString = GetLogString(className, methodName, message, formatParams);
            // log4net gets the text together with the exception at Warn, while the analytics
            // logger gets only the exception.
            internalLogger?.Warn(logString, exception);
            appAnalyticsLogger?.LogHandledException(exception);
        }

        public virtual void SetUserName(string username)
        {
            appAnalyticsLogger?.SetUserName(username);
        }

        public virtual void BeginUserFlow(string userFlowName)
        {
            // Each flow step is first written locally with its step word, and then the bare flow
            // name is forwarded to analytics.
            LogUserFlowInternally(userFlowName, USER_FLOW_BEGAN);
            appAnalyticsLogger?.BeginUserFlow(userFlowName);
        }

        public virtual void EndUserFlow(string userFlowName)
        {
            LogUserFlowInternally(userFlowName, USER_FLOW_ENDED);
            appAnalyticsLogger?.EndUserFlow(userFlowName);
        }

        public virtual void FailUserFlow(string userFlowName)
        {
            LogUserFlowInternally(userFlowName, USER_FLOW_FAILED);
            appAnalyticsLogger?.FailUserFlow(userFlowName);
        }

        public virtual void CancelUserFlow(string userFlowName)
        {
            LogUserFlowInternally(userFlowName, USER_FLOW_CANCELLED);
            appAnalyticsLogger?.CancelUserFlow(userFlowName);
        }

        public virtual void SetUserFlowValue(string userFlowName, int value)
        {
            // Cleared first because the builder still holds whatever message it built last.
            messageBuilder.Clear();
            messageBuilder.Append(USER_FLOW_MESSAGE_1);
            messageBuilder.Append(userFlowName);
            messageBuilder.Append(USER_FLOW_MESSAGE_2);
            messageBuilder.Append(value);
            internalLogger?.Info(messageBuilder.ToString());

            appAnalyticsLogger?.SetUserFlowValue(userFlowName, value);
        }

        public virtual int GetUserFlowValue(string userFlowName)
        {
            // Returns zero when no analytics logger is attached.
            return appAnalyticsLogger == null ? 0 : appAnalyticsLogger.GetUserFlowValue(userFlowName);
        }
        #endregion

        #region IRalteroLogger

        public virtual void AdsLog(string message, params object[] parameters)
        {
            // DEBUG is the lowest value, so any higher applied level drops the message before it
            // is formatted.
            if (this.appliedLogLevel > LogLevel.DEBUG)
            {
                return;
            }
            
            // Without parameters the message is logged as it is, so braces in it are not read as
            // placeholders.
            if (parameters.Length == 0)
            {
                internalLogger?.Debug(message);
                return;
            }
            
            messageBuilder.Clear();
            messageBuilder.AppendFormat(message, parameters);
            internalLogger?.Debug(messageBuilder.ToString());
        }

        public virtual void LogDebug(string message, params object[] parameters)
        {
            // Follows the same path as AdsLog: a level check, then verbatim or formatted text
            // written at Debug.
            if (this.appliedLogLevel > LogLevel.DEBUG)
            {
                return;
            }
            
            if (parameters.Length == 0)
            {
                internalLogger?.Debug(message);
                return;
            }
            
            messageBuilder.Clear();
            messageBuilder.AppendFormat(message, parameters);
            internalLogger?.Debug(messageBuilder.ToString());
        }

        public virtual void LogWarning(string message, params object[] formatParams)
        {
            // Routes to the four-argument overload, which leaves the class and method names out of
            // its output.
            LogWarning(string.Empty, string.Empty, message, formatParams);
        }

        public virtual void LogWarning(string className, string methodName, string message, params object[] formatParams)
        {
            // Only ERROR ranks above WARNING, so warnings are dropped only at that level.
            if (this.appliedLogLevel > LogLevel.WARNING)
            {
                return;
            }
            
            if (formatParams.Length == 0)
            {
                internalLogger?.Warn(message);
                return;
            }

            messageBuilder.Clear();
            messageBuilder.AppendFormat(message, formatParams);
            internalLogger?.Warn(messageBuilder.ToString());
        }

        public virtual void LogError(string message, params object[] formatParams)
        {
            LogError(string.Empty, string.Empty, message, formatParams);
        }

        public virtual void LogError(string className, string methodName, string messageFormat,
            params object[] formatParams)
        {
            // Errors have no level check; a null or empty format is the only case that is skipped.
            if (string.IsNullOrEmpty(messageFormat))
            {
                return;
            }

            // An empty parameter array keeps the format as it is; otherwise "load {0}" with 5
            // gives "load 5".
            string message = formatParams.IsEmpty() ? messageFormat : string.Format(messageFormat, formatParams);
            internalLogger?.Error(message);
        }

        public virtual void LeaveBreadcrumb(string message)
        {
            // Meets the analytics interface by going through the breadcrumb trail, so the text
            // reaches both log4net and the attached analytics logger.
            LeaveBreadcrumbTrail(message);
        }

        #endregion

        #region Privates
        
        /// <summary>
        /// Builds "class::method - message" and formats the message only when parameters are given.
        /// With all three parts empty it returns an empty string, which callers use to skip output.
        /// A message alone, such as "hi", gives ":: - hi", while class A and method B with no
        /// message give "A::B".
        /// </summary>
        protected string GetLogString(string className, string methodName, string message, params object[] parameters)
        {
            if (string.IsNullOrEmpty(className) && string.IsNullOrEmpty(methodName) &&
                string.IsNullOrEmpty(message))
            {
                return string.Empty;
            }

            messageBuilder.Clear();
            messageBuilder.Append(string.IsNullOrEmpty(className) ? UNKNOWN_CLASS : className);
            messageBuilder.Append(CLASS_METHOD_SEPARATOR);
            messageBuilder.Append(string.IsNullOrEmpty(methodName) ? UNKNOWN_METHOD : methodName);
            if (!string.IsNullOrEmpty(message))
            {
                messageBuilder.Append(MESSAGE_SEPARATOR);
                if (parameters.Length != 0)
                {
                    messageBuilder.AppendFormat(message, parameters);
                }
                else
                {
                    messageBuilder.Append(message);
                }
            }

            return messageBuilder.ToString();
        }

        private static string CLASS_METHOD_SEPARATOR = "::";
        private static string MESSAGE_SEPARATOR = " - ";
        
        /// <summary>
        /// A null or childless element falls back to the built-in file setup. Otherwise the XML
        /// configures the default repository, which the logger fetched below comes from.
        /// </summary>
        void Configure(XmlElement configurationString)
        {
            if (configurationString == null || configurationString.IsEmpty)
            {
                ConfigureDefaultLogger();
            }
            else
            {
                XmlConfigurator.Configure(LogManager.GetRepository(), configurationString);
            }

            internalLogger = LogManager.GetLogger(typeof(RalteroBaseLogger));
        }

        private void ConfigureDefaultLogger()
        {
            // Casts the default repository to log4net's Hierarchy so appenders can be added to its
            // root directly.
            Hierarchy hierarchy = (Hierarchy) LogManager.GetRepository();

            PatternLayout patternLayout = new PatternLayout
            {
                ConversionPattern = "%date [%thread] %-5level %logger - %message%newline"
            };
            patternLayout.ActivateOptions();

            // Because AppendToFile is false, the file is truncated each time this setup runs.
            RollingFileAppender roller = new RollingFileAppender
            {
                AppendToFile = false
            };

            // The file goes in a Logs folder next to the Unity data folder, inside the data path's
            // parent.
            DirectoryInfo di = new DirectoryInfo(Application.dataPath);
            di = di?.Parent;

            roller.File = Path.Combine(di.FullName, "Logs", "applog.txt");
            roller.Layout = patternLayout;
            roller.MaxSizeRollBackups = 1;
            roller.MaximumFileSize = "10MB";
            // Composite rolling splits by both date and size: a file rolls at 10MB, one backup is
            // kept, and StaticLogFileName keeps new writes going to applog.txt itself.
            roller.RollingStyle = RollingFileAppender.RollingMode.Composite;
            roller.StaticLogFileName = true;
            roller.ActivateOptions();
            hierarchy.Root.AddAppender(roller);

            // Also keeps logged events in memory, where they can be read back through this
            // appender.
            MemoryAppender memory = new MemoryAppender();
            memory.ActivateOptions();
            hierarchy.Root.AddAppender(memory);

            // The root accepts Debug and above, so the real filter is appliedLogLevel; Configured
            // marks the repository as already set up.
            hierarchy.Root.Level = Level.Debug;
            hierarchy.Configured = true;
        }

        #endregion

        #region Privates

        private void LogUserFlowInternally(string flowName, string step)
        {
            // For example, flow Login with step ENDED gives "USER FLOW -> [Login] - ENDED"; the
            // log4net copy gets a ":: - " prefix from GetLogString, while the Unity console shows
            // the bare text.
            var message = string.Format(USER_FLOW_FORMAT, step, flowName);
            var logString = GetLogString(string.Empty, string.Empty, message);
            internalLogger?.Info(logString);
            Debug.Log(message);
        }

        #endregion
    }
}
