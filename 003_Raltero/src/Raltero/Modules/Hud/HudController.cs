/*
 * Holds HUD state and relays requests as events. Show and Hide set IsVisible and raise events for
 * listeners. SetScreen records the current and previous screen id and lobby button text, then
 * raises ScreenChanged. Hide's completion callback runs through an injected coroutine proxy after
 * a fixed delay, so Init must have run before Hide is given a callback. Back-to-lobby and
 * back-to-dashboard requests only raise events.
 */
using Frame.Utils;
using System;
using System.Collections;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Hud
{
    public class HudController : IHudController, IHudModel
    {
        private string _previousScreenID;
        private string _currentScreenID;
        private string _previousLobbyButtonText;
        private string _currentLobbyButtonText;
        private CoroutineProxy _coroutineProxy;
        /// <summary>
        /// Seconds NotifyHidden waits before running Hide's callback; the wait is fixed and not
        /// tied to any listener finishing.
        /// </summary>
        private const float hideTime = 1.5f;

        public event Action ShowRequested;
        public event Action HideRequested;
        public event Action<string, string> ScreenChanged;
        public event Action BackToDashboardRequested;
        public event Action BackToLobbyRequested;

        [Inject]
        private void Init(CoroutineProxy proxy)
        {
            _coroutineProxy = proxy;
        }

        public bool IsVisible { get; private set; }

        public string CurrentScreenId()
        {
            return _currentScreenID;
        }

        public void Show()
        {
            IsVisible = true;
            ShowRequested?.Invoke();
        }

        public void Hide(Action onComplete = null)
        {
            IsVisible = false;
            HideRequested?.Invoke();
            // Without a callback no coroutine is started, so the proxy is not touched.
            if (onComplete != null)
                _coroutineProxy.StartCoroutine(NotifyHidden(onComplete));
        }

        private IEnumerator NotifyHidden(Action endAction)
        {
            yield return new WaitForSeconds(hideTime);
            endAction?.Invoke();
        }

        public void SetScreen(string screenID, string lobbyButtonText = null)
        {
            // One step of history is kept. After setting A, B, then C, SetPreviousScreen goes to
            // B, and calling it again swaps back to C.
            _previousScreenID = _currentScreenID;
            _currentScreenID = screenID;

            _previousLobbyButtonText = _currentLobbyButtonText;
            _currentLobbyButtonText = lobbyButtonText;

            ScreenChanged?.Invoke(screenID, lobbyButtonText);
        }

        public void SetPreviousScreen()
        {
            // Nothing happens until a second screen has been set, or while the previous id is
            // blank.
            if (!string.IsNullOrWhiteSpace(_previousScreenID))
            {
                SetScreen(_previousScreenID, _previousLobbyButtonText);
            }
        }

        public void GoBackToLobby()
        {
            BackToLobbyRequested?.Invoke();
        }

        public void GoBackToDashboard()
        {
            BackToDashboardRequested?.Invoke();
        }
    }
}
