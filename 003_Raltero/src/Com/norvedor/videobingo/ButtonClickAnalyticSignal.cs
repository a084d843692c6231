/*
 * Builds a BUTTON/CLICK analytics event that adds the clicked UI element and where it was clicked
 * from to the common fields.
 */
namespace com.norvedor.videobingo
{
	public class ButtonClickAnalyticSignal : VBCommonAnalyticsSignal
	{
		public ButtonClickAnalyticSignal(long tokenBalance, long creditBalance,
			string tlcName, string tlcType, long sessionID,
			string uiElement, string fromWhere)
			: base("BUTTON", "CLICK", tokenBalance, creditBalance,
				tlcName, tlcType, sessionID)
		{
			Data.Add("ui_element", uiElement);
			Data.Add("from_where", fromWhere);
		}
	}
}
