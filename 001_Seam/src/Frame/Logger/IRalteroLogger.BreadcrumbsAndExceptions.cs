/*
 * One part of a partial interface, adding formatted breadcrumb and exception calls that take class
 * and method names and params format arguments.
 */
namespace Frame.Logger {
	public partial interface IRalteroLogger : IRalteroAppAnalyticsLogger {
		void LeaveBreadcrumbTrail(string className, string methodName, string message, params object[] formatParams);
		void LogHandledException(System.Exception exception, string message, params object[] formatParams);
		void LogHandledException(System.Exception exception, string className, string methodName, string message, params object[] formatParams);
	}
}
