/*
 * Swrve popup signals. Four share CampaignId through SwrvePoupBaseSignal, and the click signal
 * adds ButtonName. The push-opened and startup-timeout classes carry no data.
 */
namespace Raltero.Modules.Analytics
{
	public class SwrvePoupBaseSignal
	{
		public int CampaignId;
	}

	public class SwrvePopupTriggeredSignal : SwrvePoupBaseSignal {}
	public class SwrvePopupShownSignal : SwrvePoupBaseSignal {}
	
	public class SwrvePopupUserClickSignal : SwrvePoupBaseSignal
	{
		public string ButtonName;
	}
	
	public class SwrvePopupClosedSignal : SwrvePoupBaseSignal {}
	
	public class SwrvePushOpenedSignal {}
	
	public class SwrveStartupTimeoutSignal {}
}
