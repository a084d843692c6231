/*
 * Builds a SCREEN/OPEN analytics event that adds the opened UI element and what triggered it to
 * the common fields.
 */
namespace com.norvedor.videobingo
{
	public class ScreenAnalyticSignal : VBCommonAnalyticsSignal
	{
		public ScreenAnalyticSignal(long tokenBalance, long creditBalance,
			string tlcName, string tlcType, long sessionID,
			string uiElement, string trigger)
			: base("SCREEN", "OPEN", tokenBalance, creditBalance,
				tlcName, tlcType, sessionID)
		{
			Data.Add("ui_element", uiElement);
			Data.Add("trigger", trigger);
		}
	}
}
