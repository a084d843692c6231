/*
 * Wraps Unity's Android bridge so C# code can reach the current Unity activity and call static
 * Java methods by class name, optionally logging each call first. Each CallStatic overload opens a
 * fresh AndroidJavaClass in a using block, so the Java class handle is released as soon as the
 * call returns and nothing is cached between calls. The shared LogCalls flag decides whether a log
 * line is written, and FormatParameters turns the argument list into text for that line.
 */
using System;
using System.Text;
using UnityEngine;

namespace Frame.Plugins.Android
{
    /// <summary>
    /// 运行时与Java交互，对AndroidJavaClass和AndroidJavaObject的调用进行简单封装，同时增加了一些调用日志，方便调试和问题定位
    /// </summary>
    public class CallJava
    {
        /// <summary>
        /// Every CallStatic overload reads this global switch before calling; it starts false, so
        /// no log string is built unless a caller turns it on.
        /// </summary>
        public static bool LogCalls = false;
        
        /// <summary>
        /// 当前的Activity
        /// </summary>
        public static AndroidJavaObject CurrentActivity { get {
            // AndroidJavaClass和AndroidJavaObject是非托管资源对象，使用完之后要及时释放资源，这里通过using语法块来确保可以及时释放
            using(AndroidJavaClass unityPlayerCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                return unityPlayerCls.GetStatic<AndroidJavaObject>("currentActivity");
        }}

        /// <summary>
        /// 调用Java类的静态方法
        /// </summary>
        /// <param name="javaClassName"></param>
        /// <param name="methodName"></param>
        /// <param name="args"></param>
        public static void CallStatic(string javaClassName, string methodName, params object[] args)
        {
            if(LogCalls)
                Debug.Log($"Call static void {javaClassName}.{methodName}({FormatParameters(args)})");

            using(var javaClass = new AndroidJavaClass(javaClassName))
                javaClass.CallStatic(methodName, args);
        }
        /// <summary>
        /// Zero-argument overload passes an empty array explicitly, and its log line shows empty
        /// parentheses without going through FormatParameters.
        /// </summary>
        public static T CallStatic<T>(string javaClassName, string methodName)
        {
            if (LogCalls)
                Debug.Log($"Call static {typeof(T).Name} {javaClassName}.{methodName}()");

            using (var javaClass = new AndroidJavaClass(javaClassName))
                return javaClass.CallStatic<T>(methodName, new object[0]);
        }
        public static T CallStatic<T>(string javaClassName, string methodName, params object[] args)
        {
            if (LogCalls)
                Debug.Log($"Call static {typeof(T).Name} {javaClassName}.{methodName}({FormatParameters(args)})");
            
            using (var javaClass = new AndroidJavaClass(javaClassName))
                return javaClass.CallStatic<T>(methodName, args);
        }
        
        /// <summary>
        /// Builds a comma-separated description of the arguments for logging only; null or empty
        /// args give an empty string, and for example (5, "id", null) becomes 5,"id",null.
        /// </summary>
        private static string FormatParameters(object[] args)
        {
            if(args == null || args.Length == 0)
                return string.Empty;
            
            StringBuilder sb = new StringBuilder();
            foreach (var parameter in args)
            {
                // The separator goes only before entries after the first one, so the text never
                // ends with a trailing comma.
                if(sb.Length > 0)
                    sb.Append(',');
                // 只是为了调用日志输出，用try要抓下异常，避免因为日志相关的代码导致出错
                try
                {
                    if (parameter == null) // null值
                        sb.Append("null");
                    else if(parameter.GetType().IsPrimitive) // 基本类型：int、long、float、double、bool等等
                        sb.Append(parameter);
                    else if(parameter.GetType() == typeof(string)) // 字符串
                        sb.AppendFormat("\"{0}\"", parameter);
                    else if(parameter.GetType().IsEnum) // 枚举类型
                        sb.Append(Enum.GetName(parameter.GetType(), parameter));
                    else
                        sb.Append(parameter.GetType().Name.ToLower()); // 对象类型，输出小写的类型名称
                }
                catch (Exception e) { sb.Append("???"); }
            }
            return sb.ToString();
        }
    }
}
