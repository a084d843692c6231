/*
 * Names the top-level application states as strings, each equal to its field name. Loading states
 * such as LOADING_GAME pair with the state they lead to.
 */
namespace Raltero.WelveTro 
{
	public static class GrandState
	{
		public static readonly string INIT = "INIT";
		public static readonly string BOOTSTRAP = "BOOTSTRAP";
		public static readonly string LOGIN = "LOGIN";
		
		public static readonly string LOADING_DASHBOARD = "LOADING_DASHBOARD";
		public static readonly string LOADING_DASHBOARD_INTERNAL = "LOADING_DASHBOARD_INTERNAL";
		public static readonly string DASHBOARD = "DASHBOARD";
		
		public static readonly string LOADING_MILLIONAIRE_MACHINE = "LOADING_MILLIONAIRE_MACHINE";
		public static readonly string MILLIONAIRE_MACHINE = "MILLIONAIRE_MACHINE";

		/// <summary>
		/// LOGOUT and RESTART have the same string values as the same-named GrandTrigger fields, so
		/// a string alone cannot tell a state from a trigger.
		/// </summary>
		public static readonly string LOGOUT = "LOGOUT";

		// Lobby
		public static readonly string LOADING_SUBLOBBY = "LOADING_SUBLOBBY";
		public static readonly string SUBLOBBY = "SUBLOBBY";

		// Game
		public static readonly string LOADING_GAME = "LOADING_GAME";
		public static readonly string GAME = "GAME";

		public static readonly string RESTART = "RESTART";
	}
}
