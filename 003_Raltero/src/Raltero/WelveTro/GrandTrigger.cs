/*
 * Names transitions as strings equal to their field names. LOAD_ triggers line up with the
 * LOADING_ states in GrandState, and SHOW_ triggers line up with the states reached after loading.
 */
namespace Raltero.WelveTro
{
	public static class GrandTrigger
	{
		/// <summary>
		/// Unlike the other triggers, START_BOOTSTRAP has no LOAD_ or SHOW_ form; its GrandState
		/// counterpart is BOOTSTRAP.
		/// </summary>
		public static readonly string START_BOOTSTRAP = "START_BOOTSTRAP";
		public static readonly string LOAD_DASHBOARD = "LOAD_DASHBOARD";
		public static readonly string LOAD_DASHBOARD_INTERNAL = "LOAD_DASHBOARD_INTERNAL";
		public static readonly string SHOW_DASHBOARD = "SHOW_DASHBOARD";
	
		public static readonly string LOAD_MILLIONAIRE_MACHINE = "LOAD_MILLIONAIRE_MACHINE";
		public static readonly string SHOW_MILLIONAIRE_MACHINE = "SHOW_MILLIONAIRE_MACHINE";

		public static readonly string LOGOUT = "LOGOUT";

		// Lobby
		public static readonly string LOAD_SUBLOBBY = "LOAD_SUBLOBBY";	
		public static readonly string SHOW_SUBLOBBY = "SHOW_SUBLOBBY";

		// Game
		public static readonly string LOAD_GAME = "LOAD_GAME";	
		public static readonly string SHOW_GAME = "SHOW_GAME";

		public static readonly string RESTART = "RESTART";				
	}
}
