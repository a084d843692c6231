/*
 * Maps a VB_ANALYTICS_EVENTS value to its member name through ToString.
 */
namespace com.norvedor.videobingo
{
	public class VbAnalyticsEventTypes
	{
		public static string GetStringValue (VB_ANALYTICS_EVENTS evt) 
		{
			return evt.ToString();
		}
	}
}
