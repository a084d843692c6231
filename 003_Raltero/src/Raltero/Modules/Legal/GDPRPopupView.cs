/*
 * Drives the GDPR consent popup. The continue button stays disabled until the mandatory checkbox
 * is ticked, and the optional checkbox's final state is handed to the close callback when the view
 * is destroyed. SetParams fills the text, colors and emphasizes inline links, and resets both
 * checkboxes. The view also begins and ends the GDPR crash-analytics user flow.
 */
using Frame.ScreenManagement;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Frame.Logger;

namespace Raltero.Modules.Legal
{
    public class GDPRPopupView : PopupScreenView
    {
        [SerializeField] private Toggle _mandatoryCheckbox;
        [SerializeField] private Toggle _optionalCheckbox;

        [SerializeField] private Button _continueButton;
        [SerializeField] private TMP_Text _mainText;

        [SerializeField] private Color _textLinkColor = Color.white;
        
        private GDPRPopupParams _popupParams;

        [Inject]
        private void Init()
        {
            // Both boxes start unticked and continue starts disabled, so the user must tick the
            // mandatory box before continuing.
            _mandatoryCheckbox.isOn = false;
            _optionalCheckbox.isOn = false;
            _continueButton.interactable = false;

            _mandatoryCheckbox.onValueChanged.AddListener(OnMandatoryCheckboxToggled);
            _continueButton.onClick.AddListener(StartClosePopup);

            RalteroLog.BeginUserFlow(LegalCrashAnalyticsFlow.GDPR);
        }

        public override void SetParams(object paramsObject)
        {
            _popupParams = (GDPRPopupParams) paramsObject;

            if (!string.IsNullOrWhiteSpace(_popupParams.MainText))
            {
                // Blank or whitespace text leaves the text field as it is.
                _mainText.text = FixText(_popupParams.MainText);
            }

            _mandatoryCheckbox.isOn = false;
            _optionalCheckbox.isOn = _popupParams.OptionalCheckboxValue;
            RalteroLog.LeaveBreadcrumbTrail();
        }

        private string FixText(string text)
        {
            // Builds an RGB hex string from the 0–1 color channels and drops alpha. The default
            // white gives #FFFFFF, and a channel of 0.5 gives 7F.
            string coloredColorString = string.Format("#{0:X2}{1:X2}{2:X2}",  
                (int)(_textLinkColor.r * 255),
                (int)(_textLinkColor.g * 255),
                (int)(_textLinkColor.b * 255));

            // Wraps each TextMeshPro link in color, underline and bold tags, opening them before
            // "<link" and closing them after "</link>", so the tags nest around the link.
            return text.Replace("<link", $"<color={coloredColorString}><u><b><link")
                .Replace("</link>", "</link></b></u></color>");
        }

        private void OnMandatoryCheckboxToggled(bool value)
        {
            RalteroLog.LeaveBreadcrumbTrail();
            _continueButton.interactable = value;
        }
        
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The callback runs here rather than on the button click, so it receives the optional
            // checkbox value as it stands when the popup is destroyed.
            _popupParams.OnCloseCallback?.Invoke(_optionalCheckbox.isOn);

            _mandatoryCheckbox.onValueChanged.RemoveAllListeners();
            _continueButton.onClick.RemoveAllListeners();

            RalteroLog.EndUserFlow(LegalCrashAnalyticsFlow.GDPR);
        }
    }
}
