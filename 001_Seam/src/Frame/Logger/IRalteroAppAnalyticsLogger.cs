/*
 * Breadcrumbs, handled exceptions and a user name, plus named user flows that begin, end, fail or
 * cancel and each hold an int value.
 */
namespace Frame.Logger {
	public interface IRalteroAppAnalyticsLogger{
		void LeaveBreadcrumb(string message);
		void LogHandledException(System.Exception exception);
		void SetUserName(string username);
		void BeginUserFlow(string userFlowName);
		void EndUserFlow(string userFlowName);
		void FailUserFlow(string userFlowName);
		void CancelUserFlow(string userFlowName);
		void SetUserFlowValue(string userFlowName, int value);
		int GetUserFlowValue(string userFlowName);
	}
}
