/*
 * Turns a back-button press made with no popups open into an exit confirmation dialog. Start
 * subscribes to the proxy's event. The handler first unsubscribes, so further presses while the
 * dialog is up do not open more dialogs, and then shows a yes/no dialog. One callback
 * re-subscribes so the next press asks again, and Application.Quit is passed as the other
 * callback. OnDestroy removes the subscription.
 */
using Frame.AssetLoading;
using Frame.ScreenManagement;
using Frame.Utils;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.UI.Dashboard
{
    public class ExitAppWithBackButton : MonoBehaviour
    {
        private IAssetLoadingService _assets;
        private IPopupService _screenManager;
        private IBackButtonProxy _backButtonProxy;

        /// <summary>
        /// Only popupService and backButtonProxy are kept; popupService is stored in the field
        /// named _screenManager.
        /// </summary>
        [Inject]
        public void Init(IAssetLoadingService assets, IPopupService popupService, IScreenManager screenManager, IBackButtonProxy backButtonProxy)
        {
            _screenManager = popupService;
            _backButtonProxy = backButtonProxy;
        }

        void Start()
        {
            _backButtonProxy.BackButtonPressedWithoutOpenedPopups += OnBackButtonPressed;
        }
        
        private void OnBackButtonPressed()
        {
            _backButtonProxy.BackButtonPressedWithoutOpenedPopups -= OnBackButtonPressed;
            _screenManager.ShowYesNoDialog("Done Playing?", "Are you sure you want to\nexit WelveTro?", "Play", "Exit",
                () =>
                {
                    _backButtonProxy.BackButtonPressedWithoutOpenedPopups += OnBackButtonPressed;
                }, Application.Quit, null, false, true, true);
        }

        private void OnDestroy()
        {
            _backButtonProxy.BackButtonPressedWithoutOpenedPopups -= OnBackButtonPressed;
        }
    }
}
