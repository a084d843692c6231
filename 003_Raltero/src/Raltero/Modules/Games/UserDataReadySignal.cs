namespace Raltero.Modules.Games
{
    /// <summary>
    /// Fired once the player's data (balances, progressions, configs) has loaded for the dashboard.
    /// </summary>
    public class UserDataReadySignal
    {
    }
}
