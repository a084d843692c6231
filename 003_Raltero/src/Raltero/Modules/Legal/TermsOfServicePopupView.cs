/*
 * Terms-of-service popup with two panels, the terms panel and a before-you-go panel. Continue
 * closes the popup. The close button switches to the before-you-go panel, and its go-back button
 * switches back. Each switch plays the outgoing panel's Close trigger and waits a set delay before
 * toggling both panels. Link tags in the body text are wrapped in colour, underline and bold.
 * Destroying the popup runs the close callback and ends the crash-analytics flow begun in Init.
 */
using Frame.Logger;
using Frame.ScreenManagement;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Modules.Legal
{
    public class TermsOfServicePopupView : PopupScreenView
    {
        [SerializeField]
        private Button _continueButton = null;
        [SerializeField]
        private Button _pleaseGoBackButton = null;
        [SerializeField]
        private GameObject _termsScreen = null;
        [SerializeField]
        private Animator _termsScreenAnimator = null;
        [SerializeField]
        private GameObject _beforeYouGoScreen = null;
        [SerializeField]
        private Animator _beforeYouGoAnimator = null;
        [SerializeField]
        private TMP_Text _mainText = null;
        [SerializeField]
        private float _beforeYouGoDelay;
        [SerializeField]
        private float _returnToTermsDelay;
        [SerializeField]
        private Color _textLinkColor = Color.white;

        private TermsOfServicePopupParams _popupParams;

        [Inject]
        private void Init()
        {
            _continueButton.onClick.AddListener(base.StartClosePopup);
            _pleaseGoBackButton.onClick.AddListener(() => ShowTermsScreen(true));
            CloseButton.onClick.AddListener(() => ShowTermsScreen(false));
            // The terms panel is shown at start, but even this first switch waits
            // _beforeYouGoDelay before toggling the panels.
            ShowTermsScreen(true);

            RalteroLog.BeginUserFlow(LegalCrashAnalyticsFlow.TermsOfService);
        }

        public override void SetParams(System.Object paramsObject)
        {
            _popupParams = (TermsOfServicePopupParams)paramsObject;
            if (!string.IsNullOrWhiteSpace(_popupParams.MainText))
            {
                // Blank or whitespace text leaves the prefab's text unchanged.
                _mainText.text = FixText(_popupParams.MainText);
            }
        }

        private string FixText(string text)
        {
            // Each colour channel from 0 to 1 becomes two hex digits; e.g. white gives #FFFFFF,
            // and r 0.5 gives 7F because 127.5 truncates to 127.
            string hexColor = string.Format("#{0:X2}{1:X2}{2:X2}", (int)(_textLinkColor.r * 255), (int)(_textLinkColor.g * 255), (int)(_textLinkColor.b * 255));
            // Every opening and closing link tag is wrapped, so each link shows in that colour,
            // underlined and bold.
            return text.Replace("<link", "<color=" + hexColor + "><u><b><link").Replace("</link>", "</link></b></u></color>");
        }

        private void ShowTermsScreen(bool active)
        {
            RalteroLog.LeaveBreadcrumbTrail("ShowTermsScreen");
            StartCoroutine(ShowTermsScreenCoroutine(active));
        }

        private IEnumerator ShowTermsScreenCoroutine(bool active)
        {
            // Passing true returns to the terms panel by closing before-you-go first; passing
            // false does the reverse with its own delay.
            if (active)
            {
                if (_beforeYouGoScreen.activeSelf)
                {
                    _beforeYouGoAnimator.SetTrigger("Close");
                }
                yield return new WaitForSeconds(_beforeYouGoDelay);
            }
            else
            {
                if (_termsScreen.activeSelf)
                {
                    _termsScreenAnimator.SetTrigger("Close");
                }
                yield return new WaitForSeconds(_returnToTermsDelay);
            }

            // The two panels are always set opposite, so exactly one is active after the wait.
            _termsScreen.SetActive(active);
            _beforeYouGoScreen.SetActive(!active);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Runs however the popup is destroyed, not only through Continue; SetParams must have
            // set _popupParams.
            _popupParams.OnCloseCallback?.Invoke();
            _continueButton.onClick.RemoveAllListeners();
            _pleaseGoBackButton.onClick.RemoveAllListeners();

            RalteroLog.EndUserFlow(LegalCrashAnalyticsFlow.TermsOfService);
        }
    }
}
