/*
 * Presents three Frame screen services as one object: dialogs go to the popup service, the spinner
 * and loading screen go to the screen manager, and modal state and device flags are read from the
 * screen model.
 */
using Frame.ScreenManagement;
using System;

namespace Raltero.Services.ScreenManagerService {
    public class ScreenManagerModel : IScreenModel, IScreenManager {
        private readonly Frame.ScreenManagement.IScreenModel _screenModel;
        private readonly Frame.ScreenManagement.IScreenManager _screenManager;
        private readonly Frame.ScreenManagement.IPopupService _popupService;

        public ScreenManagerModel(Frame.ScreenManagement.IScreenModel screenModel, Frame.ScreenManagement.IScreenManager screenManager, Frame.ScreenManagement.IPopupService popupService) {
            _screenModel = screenModel;
            _screenManager = screenManager;
            _popupService = popupService;
            // Subscribing here lets listeners of this class hear every modal change from the Frame
            // screen model from construction on.
            _screenModel.ModalStateChanged += OnModalStateChanged;
        }

        private void OnModalStateChanged(bool isModal) {
            // Re-raises the Frame value unchanged; with no listeners the null-conditional skips
            // the call.
            ModalStateChanged?.Invoke(isModal);
        }

        /// <summary>
        /// The button text defaults to OK, and the optional callbacks are forwarded as given, null
        /// included.
        /// </summary>
        public void ShowMessageDialog(string title, string message, string buttonText = "OK", Action OnClose = null, Action dialogShownCallback = null) {
            _popupService.ShowMessageDialog(title, message, buttonText, OnClose, dialogShownCallback);
        }
        public void ShowYesNoDialog(string title, string message, string yesButtonText, string noButtonText, Action yesCallback = null, Action noCallback = null, Action dialogShownCallback = null) {
            _popupService.ShowYesNoDialog(title, message, yesButtonText, noButtonText, yesCallback, noCallback, dialogShownCallback);
        }
        public void ShowSpinner(string text = "") {
            _screenManager.ShowSpinner(text);
        }
        public void HideSpinner() {
            _screenManager.HideSpinner();
        }
        
        public void HideLoadingScreen() {
            _screenManager.HideLoadingScreen();
        }

        /// <summary>
        /// Read through on each access, so it matches the Frame model even between events.
        /// </summary>
        public bool ModalState => _screenModel.ModalState;
        public event Action<bool> ModalStateChanged;
        
        public bool IsRetina => _screenModel.IsRetina;
        public bool IsTablet => _screenModel.IsTablet;
    }
}
