/*
 * Terms popup with a mandatory and an optional checkbox. Continue stays disabled until the
 * mandatory box is ticked, and then it closes the popup. SetParams supplies the text and the
 * optional box's starting value, and _paramsSet lets Start keep that value whichever of the two
 * runs first. On destroy, the close callback receives whether the optional box is ticked, and the
 * crash-analytics flow begun in Start ends.
 */
using Frame.Logger;
using Frame.ScreenManagement;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Raltero.Modules.Legal
{
    public class USATermsOfServicePopupView : PopupScreenView
    {
        [SerializeField]
        private Toggle _mandatoryCheckbox = null;
        [SerializeField]
        private Toggle _optionalCheckbox = null;
        [SerializeField]
        private Button _continueButton = null;
        [SerializeField]
        private TMP_Text _mainText = null;

        private USATermsOfServicePopupParams _popupParams;
        /// <summary>
        /// Guards Start from reading _popupParams before SetParams has run.
        /// </summary>
        private bool _paramsSet;

        /// <summary>
        /// Both boxes are reset here; if Start runs after SetParams, the optional box keeps the
        /// value passed in.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            _mandatoryCheckbox.isOn = false;
            _optionalCheckbox.isOn = _paramsSet && _popupParams.OptionalCheckboxValue;
            // Continue stays disabled until the mandatory toggle's listener enables it; unticking
            // the box disables it again.
            _continueButton.interactable = false;

            _mandatoryCheckbox.onValueChanged.AddListener((isOn) => OnMandatoryCheckboxToggled(isOn));
            _continueButton.onClick.AddListener(base.StartClosePopup);

            RalteroLog.BeginUserFlow(LegalCrashAnalyticsFlow.TermsOfService);
        }

        public override void SetParams(System.Object paramsObject)
        {
            _popupParams = (USATermsOfServicePopupParams)paramsObject;
            _paramsSet = true;
            if (!string.IsNullOrWhiteSpace(_popupParams.MainText))
            {
                _mainText.text = _popupParams.MainText;
            }
            // The mandatory box is reset on every SetParams, so new params always need a fresh
            // tick.
            _mandatoryCheckbox.isOn = false;
            _optionalCheckbox.isOn = _popupParams.OptionalCheckboxValue;

            RalteroLog.LeaveBreadcrumbTrail("SetParams");
        }

        private void OnMandatoryCheckboxToggled(bool value)
        {
            RalteroLog.LeaveBreadcrumbTrail("OnMandatoryCheckboxToggled");
            _continueButton.interactable = value;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Reports the toggle's state at destroy time, which differs from OptionalCheckboxValue
            // if the user changed it.
            _popupParams.OnCloseCallback?.Invoke(_optionalCheckbox.isOn);
            _mandatoryCheckbox.onValueChanged.RemoveAllListeners();
            _continueButton.onClick.RemoveAllListeners();

            RalteroLog.EndUserFlow(LegalCrashAnalyticsFlow.TermsOfService);
        }
    }
}
