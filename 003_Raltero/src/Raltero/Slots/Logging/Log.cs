/*
 * Static logger that wraps Unity's Debug logging, colours each message with rich-text tags and
 * drops categories whose bit is clear in LogFilterMask. Each public method checks the filter
 * first. WRITE_LOG then formats into one shared StringBuilder and routes the text to Log,
 * LogWarning or LogError by level. LogFilterInstaller can replace the mask when bindings are
 * installed.
 */
using System.Text;
using UnityEngine;

namespace Raltero.Slots.Logging
{
    public class Log
    {
        private static bool activated = true;
        private static StringBuilder sb = new StringBuilder();
        /// <summary>
        /// The default enables all four categories: 2 | 4 | 8 | 16 = 30.
        /// </summary>
        public static int LogFilterMask = (int) (FilterValues.Debug | FilterValues.Info | FilterValues.Warning | FilterValues.Error);

        public enum FilterValues
        {
            Info = 1 << 1,
            Debug = 1 << 2,
            Warning = 1 << 3,
            Error = 1 << 4,
        }

        private enum LogLevel
        {
            info,
            warning,
            error
        }

        private static string RED = "<color=red>";
        private static string YELLOW = "<color=yellow>";
        private static string GREEN = "<color=green>";
        private static string GREY = "<color=grey>";
        private static string END_COLOR = "</color>";

        public static void INFO(string format, params object[] data)
        {
            if (FilterOut(FilterValues.Info))
                return;
            
            WRITE_LOG(LogLevel.info, GREEN, format, data);
        }
        
        /// <summary>
        /// Debug uses the info level, so it goes to Debug.Log and differs from INFO only in its
        /// grey colour and filter bit.
        /// </summary>
        public static void DEBUG(string format, params object[] data)
        {
            if (FilterOut(FilterValues.Debug))
                return;

            WRITE_LOG(LogLevel.info, GREY, format, data);
        }

        public static void WARNING(string format, params object[] data)
        {
            if (FilterOut(FilterValues.Warning))
                return;
            
            WRITE_LOG(LogLevel.warning, YELLOW, format, data);
        }

        public static void ERROR(string format, params object[] data)
        {
            if (FilterOut(FilterValues.Error))
                return;

            WRITE_LOG(LogLevel.error, RED, format, data);
        }

        private static void WRITE_LOG(LogLevel type, string color, string message, params object[] data)
        {
            if (activated)
            {
                // Setting Length to zero clears the previous message while reusing the builder's
                // buffer.
                sb.Length = 0;
                sb.Append(color);
                // A malformed format string, or an index with no matching data item, makes
                // AppendFormat throw FormatException.
                sb.AppendFormat(message, data);
                sb.Append(END_COLOR);
                switch (type)
                {
                    case LogLevel.info:
                        UnityEngine.Debug.Log(sb.ToString());
                        break;
                    case LogLevel.warning:
                        UnityEngine.Debug.LogWarning(sb.ToString());
                        break;
                    case LogLevel.error:
                        UnityEngine.Debug.LogError(sb.ToString());
                        break;
                }
            }
        }

        private static bool FilterOut(FilterValues value)
        {
            // Example: with mask 24 (Warning | Error), Info gives 24 & 2 = 0 and is dropped, while
            // Error gives 24 & 16 = 16 and passes.
            return (LogFilterMask & (int) value) == 0;
        }
    }
}
