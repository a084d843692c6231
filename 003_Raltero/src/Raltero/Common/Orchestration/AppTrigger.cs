/*
 * Triggers passed to IOrchestrator.Fire. They cover bootstrap, loading and showing the dashboard
 * or a game, logout and restart.
 */
namespace Raltero.Common.Orchestration
{
    public enum AppTrigger
    {
        START_BOOTSTRAP,
        LOAD_DASHBOARD,
        LOAD_DASHBOARD_INTERNAL,
        SHOW_DASHBOARD,
        LOGOUT,
        LOAD_GAME,
        LOAD_HTML_GAME,
        SHOW_GAME,
        SHOW_HTML_GAME,
        RESTART
    }
}
