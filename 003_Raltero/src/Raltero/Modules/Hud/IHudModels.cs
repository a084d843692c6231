/*
 * Declares a HUD controller whose show, hide, screen and back-navigation calls have events named
 * after them, and a read-only model of visibility and the current screen id.
 */
using System;

namespace Raltero.Modules.Hud
{
    public interface IHudController
    {
        void Show();
        void Hide(Action onComplete = null);
        void SetScreen(string screenID, string lobbyButtonText = null);
        bool IsVisible { get; }
        void SetPreviousScreen();
        void GoBackToLobby();
        void GoBackToDashboard();
        event Action ShowRequested;
        event Action HideRequested;
        event Action<string, string> ScreenChanged;
        event Action BackToDashboardRequested;
        event Action BackToLobbyRequested;
    }

    public interface IHudModel
    {
        bool IsVisible { get; }
        string CurrentScreenId();
    }
}
