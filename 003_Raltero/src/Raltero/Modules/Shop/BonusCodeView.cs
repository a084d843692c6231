/*
 * Popup view that, once Zenject injects it, wires both its close button and its done button to the
 * same two steps: CleanButtons, then ClosePopup.
 */
using Frame.ScreenManagement;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Modules.Shop
{
    public class BonusCodeView : PopupScreenView
    {
        [SerializeField]
        private TMP_InputField _inputField;
        [SerializeField]
        private Button _doneButton;

        [Inject]
        private void Init()
        {
            CloseButton.onClick.AddListener(() =>
            {
                CleanButtons();
                ClosePopup();
            });
            
            _doneButton.onClick.AddListener(() =>
            {
                CleanButtons();
                ClosePopup();
            });

        }

        protected override void OnDestroy()
        {
            // Drops the done-button listeners added in Init before the base teardown runs.
            _doneButton.onClick.RemoveAllListeners();
            base.OnDestroy();
        }
    }
}
