/*
 * Scene component that forwards the HUD controller's back-to-dashboard and back-to-lobby events to
 * inspector-wired UnityEvents, and lets UI show, hide or set the HUD screen.
 */
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Raltero.Modules.Hud
{
    public class HudProxy : MonoBehaviour
    {
        [Inject] IHudController _hudController;
        public UnityEvent OnBackToDashboard;
        public UnityEvent OnBackToLobby;

        void Start()
        {
            // Subscribing in Start relies on injection having filled the field; OnDestroy removes
            // the same handlers.
            _hudController.BackToDashboardRequested += BackToDashboard;
            _hudController.BackToLobbyRequested += BackToLobby;
        }

        void OnDestroy()
        {
            _hudController.BackToDashboardRequested -= BackToDashboard;
            _hudController.BackToLobbyRequested -= BackToLobby;
        }

        void BackToDashboard()
        {
            OnBackToDashboard?.Invoke();
        }

        void BackToLobby()
        {
            OnBackToLobby?.Invoke();
        }

        public void Show()
        {
            _hudController?.Show();
        }

        public void Hide()
        {
            _hudController?.Hide();
        }

        public void SetScreen(string screenID)
        {
            // The lobby button text is passed as an empty string, not null.
            _hudController?.SetScreen(screenID, string.Empty);
        }
    }
}
