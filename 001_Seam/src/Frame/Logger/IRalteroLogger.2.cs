namespace Frame.Logger {
	/// <summary>
	/// Adds levelled logging. The overloads that take class and method names tag each message with
	/// its source.
	/// </summary>
	public interface IRalteroLogger : IRalteroAppAnalyticsLogger {
		void LogDebug(string message, params object[] parameters);
		void LogWarning(string message, params object[] parameters);
		void LogWarning(string className, string methodName, string message, params object[] formatParams);
		void LogError(string message, params object[] parameters);
		void LogError(string className, string methodName, string messageFormat, params object[] formatParams);
		void LeaveBreadcrumbTrail(string className, string methodName, string message, params object[] formatParams);
		void AdsLog(string message, params object[] parameters);
		void LogHandledException(System.Exception exception, string message, params object[] formatParams);
		void LogHandledException(System.Exception exception, string className, string methodName, string message, params object[] formatParams);
	}
}
