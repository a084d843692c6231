/*
 * Takes AnalyticSignal instances, and the installer binds it to SeamAnalyticsService.
 */
namespace Frame.Analytics
{
	public interface IAnalyticsService
	{
		void ProcessAnalyticSignal(AnalyticSignal signal);
	}
}
