/*
 * String identifiers for app screens, plus a value meaning any location.
 */
namespace Raltero.Modules.Messaging
{
	public class MessagingAppLocations
	{
		public const string AnyLocation = "AnyLocation";
		public const string Dashboard = "Dashboard_screen";
		public const string Sublobby = "Sublobby_screen";
	}
}
