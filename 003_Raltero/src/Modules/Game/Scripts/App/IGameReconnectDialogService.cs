using Frame.ScreenManagement;

namespace Modules.Game.Scripts.App
{
    /// <summary>
    /// Reconnect dialog shown while a game is open: retry, or go back to the lobby.
    /// </summary>
    public interface IGameReconnectDialogService : IReconnectDialogService
    {
    }
}
