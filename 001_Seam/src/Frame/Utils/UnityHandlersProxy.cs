/*
 * Unity component that turns Escape presses and application pause changes into events. Each frame
 * it resolves the screen model lazily from the container and ignores input while a spinner is
 * shown. On Escape it raises BackButtonPressed, and also BackButtonPressedWithoutOpenedPopups when
 * no modal, queued modal or loading screen is active.
 */
using System;
using Frame.Debugger;
using Frame.ScreenManagement;
using UnityEngine;

namespace Frame.Utils
{
    public class UnityHandlersProxy : MonoBehaviour, IBackButtonProxy, IAppPausedProxy
    {
        public event Action BackButtonPressed;
        public event Action BackButtonPressedWithoutOpenedPopups;
        public event Action AppMovedToBackground;
        public event Action AppMovedToForeground;
        private IScreenModel _screenModel;

        private void Update()
        {
            if (_screenModel == null)
            {
                // Retried every frame until the container returns a non-null model.
                _screenModel = SRFrameUtil.GetContainer().Resolve<IScreenModel>();
                if (_screenModel == null)
                    return;
            }

            if (_screenModel.SpinnerActive)
                return;

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                BackButtonPressed?.Invoke();

                if (!_screenModel.ModalState
                    && !_screenModel.SpinnerActive
                    && !_screenModel.AreModalScreensWaiting
                    && !_screenModel.IsShowingLoadingScreen) // In case we're loading a popup, don't consider it as a valid back press
                    BackButtonPressedWithoutOpenedPopups?.Invoke();
            }
        }

        void OnApplicationPause(bool pauseStatus)
        {
            // Unity passes true when the app is paused and false when it resumes.
            if (pauseStatus)
                AppMovedToBackground?.Invoke();
            else
                AppMovedToForeground?.Invoke();
        }
    }
}
